/*
 * Reads printer settings and consumable limits over PJL and turns each reply into an enum or a
 * string for callers of AccessController. Most operations have two overloads: one passes only the
 * printer's "IP" basic property to PJLInfoGetter, and the other reuses a caller-supplied
 * IComPjlSender and calls ResetResponse on it first. Each call sends a command held in a class
 * field, treats a null or empty reply as a connection error, and treats a reply containing
 * "FAILED" as a command error. Value-returning queries then normalize the reply through
 * TryParseMaxCountResultToStr or LimitToString before matching keywords or returning it. The
 * okiuser lookup also stores its result per printer ID in the database, so the printer is queried
 * only when no stored value exists.
 */
using System;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Printer
{
    public partial class AccessController : IAccessController
    {
        #region Kakin機能追加・利用開始における初期設定機能

        /// <summary>
        /// 化金システム途中導入コマンドを取得する
        /// </summary>
        /// <param name="sender">PJLSenderインスタンス</param>
        /// <param name="printer">印刷実行情報インスタンス</param>
        /// <returns>化金システムモード</returns>
        public LogMode GetAcquireLogsMode(IComPjlSender sender, IPrinter printer)
        {
            // PJLを再初期化
            sender.ResetResponse();

            // The command text comes from the class field getAcquireLogsModeCommand. The trailing
            // true is the flag that every value-returning query here passes, while the setter and
            // the entity-log request pass false.
            string receive = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getAcquireLogsModeCommand, true);
            // A null reply and an empty reply are handled the same way. Both mean nothing usable
            // came back from the printer, so they get the generic connection-error message key
            // instead of a method-specific text.
            if (String.IsNullOrEmpty(receive))
            {
                // Thrown before any parsing, so a caller never receives a LogMode for a printer
                // that gave no answer.
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                // String.Contains is an ordinal, case-sensitive substring test, so "FAILED"
                // anywhere in the reply aborts the call, while "failed" in lower case would not.
                throw new GaiaException(@"GetAcquireLogsMode failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 最大桁数にフォーマット
            receive = this.TryParseMaxCountResultToStr(receive);

            // Matching runs on the normalized text, not the raw reply, and any occurrence of "ON"
            // counts. For example, "ON" maps to ON, while "OFF" does not contain "ON" and falls
            // through to OFF.
            if (receive.Contains("ON"))
            {
                return LogMode.ON;
            }
            else
            {
                // Every reply without "ON", including unexpected text, maps to OFF. This setting
                // has no unknown value, unlike GetPrintPolicy.
                return LogMode.OFF;
            }

        }

        /// <summary>
        /// プリンタからOkiユーザー情報を含むJOBログレポートを取得し、Okiユーザーを返す。
        /// </summary>
        /// <param name="printer">プリンタ情報</param>
        /// <returns> Okiユーザー情報</returns>
        public string GetVelrotroUser(IPrinter printer)
        {
            // プリンタID取得
            int printerId =
                PrinterFactory.GetInstance().GetComponent().GetPrinterIdByIp(printer.GetBasicProperty("IP"));

            // DB値が取得できない時、プリンタから取得
            string receive = GetPossibleAttributes(printerId, "okiuser");
            // The database is checked first, under the printer ID and the attribute name
            // "okiuser". A non-empty stored value is returned as is, without contacting the
            // printer and without passing through TryParseMaxCountResultToStr again.
            if (string.IsNullOrEmpty(receive))
            {
                //PJLコマンドをセットしてプリンタに送信
                receive = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getVELROTROUserCommand, true);

                // Reached only when nothing was stored. From here on, an empty reply is treated as
                // a connection error, the same as in the other queries.
                if (String.IsNullOrEmpty(receive))
                {
                    // Thrown before SavePossibleAttributes, so a failed lookup leaves nothing
                    // stored and the next call queries the printer again.
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
                }

                // 応答内容がFAILEDの場合はエラーとする
                if (receive.Contains("FAILED"))
                {
                    // A FAILED reply is also never saved. A stored okiuser value therefore always
                    // comes from a reply that passed both checks.
                    throw new GaiaException(@"GetVelrotroUser failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
                }

                // 最大桁数にフォーマット
                receive = this.TryParseMaxCountResultToStr(receive);
                // The normalized value is what gets saved, so later calls that read from the
                // database return the same form this call returns.
                SavePossibleAttributes(printerId, "okiuser", receive);

            }

            // Returns either the stored database value or the value just fetched and saved. Both
            // paths give a non-empty string, because every empty case throws or is replaced first.
            return receive;
        }

        /// <summary>
        /// プリンタからOkiユーザー情報を含むJOBログレポートを取得し、Okiユーザーを返す。
        /// </summary>
        /// <param name="sender">PJLコマンド送受信インターフェース</param>
        /// <param name="printer">プリンタ情報</param>
        /// <returns> Okiユーザー情報</returns>
        public string GetVelrotroUser(IComPjlSender sender, IPrinter printer)
        {
            // PJLを再初期化
            sender.ResetResponse();
            // プリンタID取得
            int printerId =
                PrinterFactory.GetInstance().GetComponent().GetPrinterIdByIp(printer.GetBasicProperty("IP"));

            // DB値が取得できない時、プリンタから取得
            string receive = GetPossibleAttributes(printerId, "okiuser");
            // This uses the same database-first check as the IP-only overload. Here ResetResponse
            // has already run, even when a stored value makes the printer query unnecessary.
            if (string.IsNullOrEmpty(receive))
            {
                //PJLコマンドをセットしてプリンタに送信
                receive = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getVELROTROUserCommand, true);

                // The reply is read through the caller's sender, so it reflects only this command
                // because that sender's earlier response was cleared at the start of the method.
                if (String.IsNullOrEmpty(receive))
                {
                    // A connection error thrown here leaves the database untouched, because saving
                    // happens only after both checks pass.
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
                }

                // 応答内容がFAILEDの場合はエラーとする
                if (receive.Contains("FAILED"))
                {
                    // It uses the same message text as the IP-only overload, so callers cannot
                    // tell from the exception which overload failed.
                    throw new GaiaException(@"GetVelrotroUser failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
                }
                // 最大桁数にフォーマット
                receive = this.TryParseMaxCountResultToStr(receive);
                // Saving after a sender-based lookup fills the same "okiuser" record that the
                // IP-only overload reads, so either overload benefits from the other's earlier
                // success.
                SavePossibleAttributes(printerId, "okiuser", receive);
            }

            // Returns the stored value or the freshly saved one.
            return receive;
        }


        /// <summary>
        /// プリンタからKakinサーバーIdを取得する
        /// </summary>
        /// <param name="printer">プリンタ情報</param>
        /// <returns>Kakinサーバーid情報</returns>
        public string GetKakinServerId(IPrinter printer)
        {
            //PJLコマンドをセットしてプリンタに送信
            string receive = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getKakinServerIdCommand, true);

            // Unlike the okiuser lookup, the server ID is never stored, so every call sends
            // getKakinServerIdCommand to the printer again.
            if (String.IsNullOrEmpty(receive))
            {
                // The connection-error key is the same one used by every method in this file, so
                // the exception alone does not say which setting was being read.
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                // The method name in the message is the only thing that tells this failure apart
                // from the other queries' FAILED errors.
                throw new GaiaException(@"GetKakinServerId failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 最大桁数にフォーマット
            return this.TryParseMaxCountResultToStr(receive);
        }

        /// <summary>
        /// プリンタからKakinサーバーIdを取得する
        /// </summary>
        /// <param name="sender">PJLSenderインスタンス</param>
        /// <param name="printer">印刷実行情報インスタンス</param>
        /// <returns>KakinサーバーId情報</returns>
        public string GetKakinServerId(IComPjlSender sender, IPrinter printer)
        {
            // PJLを再初期化
            sender.ResetResponse();

            //PJLコマンドをセットしてプリンタに送信
            string receive = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getKakinServerIdCommand, true);

            // Checked on the reply read through the supplied sender, after its earlier response
            // was cleared.
            if (String.IsNullOrEmpty(receive))
            {
                // Thrown before TryParseMaxCountResultToStr runs, so the normalizer is only ever
                // given a non-empty string.
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                // After this check the normalized string is returned directly, with no keyword
                // matching. Whatever TryParseMaxCountResultToStr produces is the server ID the
                // caller sees.
                throw new GaiaException(@"GetKakinServerId failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 最大桁数にフォーマット
            return this.TryParseMaxCountResultToStr(receive);
        }
        #endregion

        #region セキュリティポリシー
        /// <summary>
        /// 印刷ポリシー設定を取得する
        /// </summary>
        /// <param name="printer">印刷実行情報インスタンス</param>
        /// <returns>印刷ポリシー設定</returns>
        public PrintPolicy GetPrintPolicy(IPrinter printer)
        {
            // Queries getPrintPolicyCommand with the query flag set to true, like the other
            // value-returning reads.
            string receive = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getPrintPolicyCommand, true);
            // An empty reply fails here rather than falling through to UNKNOWN_COMMAND.
            // UNKNOWN_COMMAND is reserved for replies that arrived but matched no keyword.
            if (String.IsNullOrEmpty(receive))
            {
                // Thrown before any PrintPolicy value is chosen.
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                // A reply containing "FAILED" is rejected even if it also contains "ON" or "OFF",
                // because this check runs before matching.
                throw new GaiaException(@"GetPrintPolicy failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 最大桁数にフォーマット
            receive = this.TryParseMaxCountResultToStr(receive);

            // "ON" is tested before "OFF". Since "OFF" does not contain "ON", the order only
            // matters for a reply that contains both, which then maps to ON.
            if (receive.Contains("ON"))
            {
                return PrintPolicy.ON;
            }
            else if (receive.Contains("OFF"))
            {
                // Reached only when "ON" is absent, for example with a normalized reply of "OFF".
                return PrintPolicy.OFF;
            }
            else
            {
                // When neither keyword is found, the result is UNKNOWN_COMMAND, whereas
                // GetAcquireLogsMode folds every non-ON reply into OFF.
                return PrintPolicy.UNKNOWN_COMMAND;
            }
        }

        /// <summary>
        /// 印刷ポリシー設定を取得する
        /// </summary>
        /// <param name="sender">PJLSenderインスタンス</param>
        /// <param name="printer">印刷実行情報インスタンス</param>
        /// <returns>印刷ポリシー設定</returns>
        public PrintPolicy GetPrintPolicy(IComPjlSender sender, IPrinter printer)
        {
            // PJLを再初期化
            sender.ResetResponse();

            // The sender overload sends the same command field, so both overloads map the same
            // reply to the same PrintPolicy.
            string receive = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getPrintPolicyCommand, true);
            // An empty reply through the supplied sender is handled exactly like one from the
            // IP-only path.
            if (String.IsNullOrEmpty(receive))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                // The error message names the method, as in the IP-only overload.
                throw new GaiaException(@"GetPrintPolicy failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 最大桁数にフォーマット
            receive = this.TryParseMaxCountResultToStr(receive);

            // This uses the same ordered substring tests as the IP-only overload: ON first, then
            // OFF, then UNKNOWN_COMMAND.
            if (receive.Contains("ON"))
            {
                return PrintPolicy.ON;
            }
            else if (receive.Contains("OFF"))
            {
                return PrintPolicy.OFF;
            }
            else
            {
                // A reply that is neither ON nor OFF is returned as a value instead of being
                // thrown, so callers must handle UNKNOWN_COMMAND themselves.
                return PrintPolicy.UNKNOWN_COMMAND;
            }
        }

        /// <summary>
        /// デフォルト認証方式を取得する
        /// </summary>
        /// <param name="printer">印刷実行情報インスタンス</param>
        /// <returns>デフォルト認証方式</returns>
        public AuthMode GetDefaultAuthMode(IPrinter printer)
        {
            // Reads the default authentication setting through getDefaultAuthModeCommand.
            string receive = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getDefaultAuthModeCommand, true);
            // Only a missing reply is an error here. An unrecognized but present reply still
            // produces a result further down.
            if (String.IsNullOrEmpty(receive))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                // A FAILED reply is rejected before keyword matching.
                throw new GaiaException(@"GetDefaultAuthMode failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 最大桁数にフォーマット
            receive = this.TryParseMaxCountResultToStr(receive);

            // "PIN" is the only keyword recognized. Any other normalized reply, including
            // unexpected text, maps to USERAUTH.
            if (receive.Contains("PIN"))
            {
                return AuthMode.PIN;
            }
            else
            {
                // There is no unknown value for AuthMode, so an unrecognized reply is
                // indistinguishable from a real USERAUTH setting.
                return AuthMode.USERAUTH;
            }
        }

        /// <summary>
        /// デフォルト認証方式を取得する
        /// </summary>
        /// <param name="sender">PJLSenderインスタンス</param>
        /// <param name="printer">印刷実行情報インスタンス</param>
        /// <returns>デフォルト認証方式</returns>
        public AuthMode GetDefaultAuthMode(IComPjlSender sender, IPrinter printer)
        {
            // PJLを再初期化
            sender.ResetResponse();

            // The same command is sent through the caller's sender, which was cleared just before.
            string receive = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getDefaultAuthModeCommand, true);
            // This is the same empty-reply rule as the IP-only overload.
            if (String.IsNullOrEmpty(receive))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                // A FAILED reply throws instead of defaulting to USERAUTH.
                throw new GaiaException(@"GetDefaultAuthMode failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 最大桁数にフォーマット
            receive = this.TryParseMaxCountResultToStr(receive);

            // As in the other overload, only "PIN" selects PIN and everything else becomes
            // USERAUTH.
            if (receive.Contains("PIN"))
            {
                return AuthMode.PIN;
            }
            else
            {
                return AuthMode.USERAUTH;
            }
        }

        /// <summary>
        /// ユーザー認証方式を取得する
        /// </summary>
        /// <param name="printer">印刷実行情報インスタンス</param>
        /// <returns>ユーザー認証方式</returns>
        public UserAuthMode GetUserAuthMode(IPrinter printer)
        {
            // Reads the user authentication method through getUserAuthModeCommand.
            string receive = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getUserAuthModeCommand, true);
            // A missing reply throws. A present but unrecognized reply does not throw and ends up
            // as SECUREPROTOCOL.
            if (String.IsNullOrEmpty(receive))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                // The FAILED check comes first, so a failure reply is never misread as one of the
                // three modes.
                throw new GaiaException(@"GetUserAuthMode failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 最大桁数にフォーマット
            receive = this.TryParseMaxCountResultToStr(receive);

            // "LOCAL" is tested before "LDAP". A reply containing both substrings maps to LOCAL.
            if (receive.Contains("LOCAL"))
            {
                return UserAuthMode.LOCAL;
            }
            else if (receive.Contains("LDAP"))
            {
                // Reached only when "LOCAL" is absent from the normalized reply.
                return UserAuthMode.LDAP;
            }
            else
            {
                // SECUREPROTOCOL is the fallback for every other reply, so it is returned both for
                // that actual setting and for unexpected text.
                return UserAuthMode.SECUREPROTOCOL;
            }
        }

        /// <summary>
        /// ユーザー認証方式を取得する
        /// </summary>
        /// <param name="sender">PJLSenderインスタンス</param>
        /// <param name="printer">印刷実行情報インスタンス</param>
        /// <returns>ユーザー認証方式</returns>
        public UserAuthMode GetUserAuthMode(IComPjlSender sender, IPrinter printer)
        {
            // PJLを再初期化
            sender.ResetResponse();

            // The sender-based variant sends the same command field after clearing the sender's
            // previous response.
            string receive = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getUserAuthModeCommand, true);
            // This is the same empty-reply rule as every other query in the file.
            if (String.IsNullOrEmpty(receive))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                // The exception message matches the IP-only overload.
                throw new GaiaException(@"GetUserAuthMode failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 最大桁数にフォーマット
            receive = this.TryParseMaxCountResultToStr(receive);

            // Same ordered matching as the IP-only overload: LOCAL, then LDAP, then the
            // SECUREPROTOCOL fallback.
            if (receive.Contains("LOCAL"))
            {
                return UserAuthMode.LOCAL;
            }
            else if (receive.Contains("LDAP"))
            {
                return UserAuthMode.LDAP;
            }
            else
            {
                // Any unrecognized reply lands here rather than raising an error.
                return UserAuthMode.SECUREPROTOCOL;
            }
        }

        /// <summary>
        /// ログフル時動作を取得する
        /// </summary>
        /// <param name="printer">印刷実行情報インスタンス</param>
        /// <returns>ログフル時動作</returns>
        public LogFullMode GetKakinLogFullMode(IPrinter printer)
        {
            // Reads the behavior the printer uses when its log is full, through
            // getKakinLogFullModeCommand.
            string receive = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getKakinLogFullModeCommand, true);
            // A missing reply throws. Only a present reply reaches the mode matching.
            if (String.IsNullOrEmpty(receive))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                // A FAILED reply is rejected before the fallback to LOGOVERWRITE could apply.
                throw new GaiaException(@"GetKakinLogFullMode failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 最大桁数にフォーマット
            receive = this.TryParseMaxCountResultToStr(receive);

            // "JOBCANCEL" is tested first, then "NOLOG". A reply containing both maps to
            // JOBCANCEL.
            if (receive.Contains("JOBCANCEL"))
            {
                return LogFullMode.JOBCANCEL;
            }
            else if (receive.Contains("NOLOG"))
            {
                // Reached only when "JOBCANCEL" is absent.
                return LogFullMode.NOLOG;
            }
            else
            {
                // LOGOVERWRITE is the fallback, so it is returned for that setting and also for
                // any unrecognized reply.
                return LogFullMode.LOGOVERWRITE;
            }
        }

        /// <summary>
        /// ログフル時動作を取得する
        /// </summary>
        /// <param name="sender">PJLSenderインスタンス</param>
        /// <param name="printer">印刷実行情報インスタンス</param>
        /// <returns>ログフル時動作</returns>
        public LogFullMode GetKakinLogFullMode(IComPjlSender sender, IPrinter printer)
        {
            // PJLを再初期化
            sender.ResetResponse();

            // The same command is sent through the caller's cleared sender.
            string receive = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getKakinLogFullModeCommand, true);
            // An empty reply throws, as in the IP-only overload.
            if (String.IsNullOrEmpty(receive))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                // The message names the method, as in the other overload.
                throw new GaiaException(@"GetKakinLogFullMode failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 最大桁数にフォーマット
            receive = this.TryParseMaxCountResultToStr(receive);

            // Same order as the IP-only overload: JOBCANCEL, then NOLOG, then LOGOVERWRITE.
            if (receive.Contains("JOBCANCEL"))
            {
                return LogFullMode.JOBCANCEL;
            }
            else if (receive.Contains("NOLOG"))
            {
                return LogFullMode.NOLOG;
            }
            else
            {
                // There is no unknown value for LogFullMode, so unexpected text falls back here.
                return LogFullMode.LOGOVERWRITE;
            }
        }

        /// <summary>
        /// ログエンティティログレポート行数を設定する
        /// </summary>
        /// <param name="printer">印刷実行情報インスタンス</param>
        /// <param name="logNum">ログファイル最大保存行数</param>
        public void SetKakinEntityLog(IPrinter printer, int logNum)
        {
            // logNum is substituted into setKakinEntityLogCommand with string.Format, so the
            // template must contain a matching placeholder. The false flag is what this
            // write-style command passes, where the reads pass true.
            string receive = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), string.Format(setKakinEntityLogCommand, logNum), false);
            // Only a missing reply is checked. The reply text is neither inspected for "FAILED"
            // nor returned, so the caller learns only that the printer answered.
            if (String.IsNullOrEmpty(receive))
            {
                // This is the same connection-error exception as the queries, and it is the only
                // way this method reports a problem.
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }
        }
        /// <summary>
        /// ログエンティティログレポート行数を設定する
        /// </summary>
        /// <param name="sender">PJLSenderインスタンス</param>
        /// <param name="printer">印刷実行情報インスタンス</param>
        /// <param name="logNum">ログファイル最大保存行数</param>
        public void SetKakinEntityLog(IComPjlSender sender, IPrinter printer, int logNum)
        {
            // PJLを再初期化
            sender.ResetResponse();

            // The same formatted command is sent through the caller's sender after its previous
            // response was cleared.
            string receive = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), string.Format(setKakinEntityLogCommand, logNum), false);
            // As in the IP-only overload, any non-empty reply counts as success.
            if (String.IsNullOrEmpty(receive))
            {
                // This is the only failure this overload raises.
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }
        }

        /// <summary>
        /// 化金エンティティログを取得する
        /// </summary>
        /// <param name="printer">プリンタ情報</param>
        public void GetKakinLogEntityAll(IPrinter printer)
        {
            // Sends getKakinEntityLogAllCommand with the false flag. The reply is only validated
            // and then discarded, so the method returns nothing even when the printer answers.
            string receive = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getKakinEntityLogAllCommand, false);
            if (string.IsNullOrEmpty(receive))
            {
                // An empty reply throws the shared connection-error exception.
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }
            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                // A FAILED reply throws. Any other non-empty reply ends the method silently.
                throw new GaiaException(@"GetKakinEntityLogAll failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }
        }

        /// <summary>
        /// 化金エンティティログを取得する
        /// </summary>
        /// <param name="sender">PJLコマンド送受信インターフェース</param>
        /// <param name="printer">プリンタ情報</param>
        public void GetKakinLogEntityAll(IComPjlSender sender, IPrinter printer)
        {
            // PJLを再初期化
            sender.ResetResponse();

            // The same request goes through the caller's sender, which was cleared first.
            string receive = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getKakinEntityLogAllCommand, false);
            if (string.IsNullOrEmpty(receive))
            {
                // This is the same empty-reply rule as the IP-only overload.
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }
            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                // As in the other overload, FAILED is the only content that is rejected, and
                // nothing else in the reply is read.
                throw new GaiaException(@"GetKakinEntityLogAll failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }
        }
        #endregion

        #region 各部品毎の寿命チェック処理

        /// <summary>
        /// プリンタからエンジン消耗部品初期値Yellow情報を含むJOBログレポートを取得し、エンジン消耗部品初期値Yellowを返す
        /// </summary>
        /// <param name="printer">プリンタ情報</param>
        /// <returns> エンジン消耗部品初期値Yellow情報</returns>
        public string GetEngineYellowDrumLimit(IPrinter printer)
        {
            //PJLコマンドをセットしてプリンタに送信
            string receive = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getEngineYellowDrumLimit, true);

            // The limit queries perform the same two checks as the settings queries before
            // converting the reply.
            if (String.IsNullOrEmpty(receive))
            {
                // Thrown before LimitToString, so the converter is never given an empty string.
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                throw new GaiaException(@"GetKakinEntityLogAll failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // The reply goes through LimitToString rather than TryParseMaxCountResultToStr.
            // Whatever string that produces is returned unchanged, with no keyword matching or
            // caching.
            return this.LimitToString(receive);
        }

        /// <summary>
        /// プリンタからエンジン消耗部品初期値Yellow情報を含むJOBログレポートを取得し、エンジン消耗部品初期値Yellowを返す
        /// </summary>
        /// <param name="sender">PJLコマンド送受信インターフェース</param>
        /// <param name="printer">プリンタ情報</param>
        /// <returns> エンジン消耗部品初期値Yellow情報</returns>
        public string GetEngineYellowDrumLimit(IComPjlSender sender, IPrinter printer)
        {
            // PJLを再初期化
            sender.ResetResponse();

            //PJLコマンドをセットしてプリンタに送信
            string receive = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getEngineYellowDrumLimit, true);

            // Checked on the reply read through the supplied sender after ResetResponse.
            if (String.IsNullOrEmpty(receive))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                throw new GaiaException(@"GetKakinEntityLogAll failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // The conversion is the same as in the IP-only overload, so both overloads return the
            // same form for the same reply.
            return this.LimitToString(receive);
        }

        /// <summary>
        /// プリンタからエンジン消耗部品初期値Magenta情報を含むJOBログレポートを取得し、エンジン消耗部品初期値Magentaを返す
        /// </summary>
        /// <param name="printer">プリンタ情報</param>
        /// <returns>エンジン消耗部品初期値Magenta情報</returns>
        public string GetEngineMagentaDrumLimit(IPrinter printer)
        {
            // PJLコマンドをセットしてプリンタに送信
            string receive = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getEngineMagentaDrumLimit, true);

            // The Magenta getter follows the Yellow path but sends getEngineMagentaDrumLimit.
            if (String.IsNullOrEmpty(receive))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                throw new GaiaException(@"GetKakinEntityLogAll failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // The value is converted by LimitToString and returned without storing it.
            return this.LimitToString(receive);
        }

        /// <summary>
        /// プリンタからエンジン消耗部品初期値Magenta情報を含むJOBログレポートを取得し、エンジン消耗部品初期値Magentaを返す
        /// </summary>
        /// <param name="sender">PJLコマンド送受信インターフェース</param>
        /// <param name="printer">プリンタ情報</param>
        /// <returns>エンジン消耗部品初期値Magenta情報</returns>
        public string GetEngineMagentaDrumLimit(IComPjlSender sender, IPrinter printer)
        {
            // PJLを再初期化
            sender.ResetResponse();

            // PJLコマンドをセットしてプリンタに送信
            string receive = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getEngineMagentaDrumLimit, true);

            // An empty reply through the caller's sender throws before any conversion.
            if (String.IsNullOrEmpty(receive))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                throw new GaiaException(@"GetKakinEntityLogAll failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // This is the same conversion as the IP-only Magenta getter.
            return this.LimitToString(receive);
        }

        /// <summary>
        /// プリンタからエンジン消耗部品初期値Cyan情報を含むJOBログレポートを取得し、エンジン消耗部品初期値Cyanを返す
        /// </summary>
        /// <param name="printer">プリンタ情報</param>
        /// <returns> エンジン消耗部品初期値Cyan情報</returns>
        public string GetEngineCyanDrumLimit(IPrinter printer)
        {
            // PJLコマンドをセットしてプリンタに送信
            string receive = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getEngineCyanDrumLimit, true);

            // The Cyan getter follows the same path with getEngineCyanDrumLimit.
            if (String.IsNullOrEmpty(receive))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                throw new GaiaException(@"GetKakinEntityLogAll failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // The value is converted by LimitToString. Each call queries the printer again.
            return this.LimitToString(receive);
        }

        /// <summary>
        /// プリンタからエンジン消耗部品初期値Cyan情報を含むJOBログレポートを取得し、エンジン消耗部品初期値Cyanを返す
        /// </summary>
        /// <param name="sender">PJLコマンド送受信インターフェース</param>
        /// <param name="printer">プリンタ情報</param>
        /// <returns> エンジン消耗部品初期値Cyan情報</returns>
        public string GetEngineCyanDrumLimit(IComPjlSender sender, IPrinter printer)
        {
            // PJLを再初期化
            sender.ResetResponse();

            // PJLコマンドをセットしてプリンタに送信
            string receive = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getEngineCyanDrumLimit, true);

            // The empty-reply check is applied to the response of the cleared sender.
            if (String.IsNullOrEmpty(receive))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                throw new GaiaException(@"GetKakinEntityLogAll failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // This is the same conversion as the IP-only Cyan getter.
            return this.LimitToString(receive);
        }

        /// <summary>
        /// プリンタからエンジン消耗部品初期値Black情報を含むJOBログレポートを取得し、エンジン消耗部品初期値Blackを返す
        /// </summary>
        /// <param name="printer">プリンタ情報</param>
        /// <returns> エンジン消耗部品初期値Black情報</returns>
        public string GetEngineBlackDrumLimit(IPrinter printer)
        {
            // PJLコマンドをセットしてプリンタに送信
            string receive = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getEngineBlackDrumLimit, true);

            // The Black getter follows the same path with getEngineBlackDrumLimit.
            if (String.IsNullOrEmpty(receive))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                throw new GaiaException(@"GetKakinEntityLogAll failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // The value is converted by LimitToString and returned as a string, not as a number.
            return this.LimitToString(receive);
        }

        /// <summary>
        /// プリンタからエンジン消耗部品初期値Black情報を含むJOBログレポートを取得し、エンジン消耗部品初期値Blackを返す
        /// </summary>
        /// <param name="sender">PJLコマンド送受信インターフェース</param>
        /// <param name="printer">プリンタ情報</param>
        /// <returns> エンジン消耗部品初期値Black情報</returns>
        public string GetEngineBlackDrumLimit(IComPjlSender sender, IPrinter printer)
        {
            // PJLを再初期化
            sender.ResetResponse();

            // PJLコマンドをセットしてプリンタに送信
            string receive = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getEngineBlackDrumLimit, true);

            // The reply through the caller's sender must be non-empty before any further checks.
            if (String.IsNullOrEmpty(receive))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                throw new GaiaException(@"GetKakinEntityLogAll failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // This is the same conversion as the IP-only Black getter.
            return this.LimitToString(receive);
        }

        /// <summary>
        /// プリンタからエンジン消耗部品初期値ドラム情報を含むJOBログレポートを取得し、エンジン消耗部品初期値ドラムを返す
        /// </summary>
        /// <param name="printer">プリンタ情報</param>
        /// <returns> エンジン消耗部品初期値ドラム情報</returns>
        public string GetClearDrumLimit(IPrinter printer)
        {
            // PJLコマンドをセットしてプリンタに送信
            string receive = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getClearDrumLimit, true);

            // This getter sends getClearDrumLimit and otherwise follows the color getters exactly.
            if (String.IsNullOrEmpty(receive))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                throw new GaiaException(@"GetKakinEntityLogAll failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // The value is converted by LimitToString, like the four color limits.
            return this.LimitToString(receive);
        }

        /// <summary>
        /// プリンタからエンジン消耗部品初期値ドラム情報を含むJOBログレポートを取得し、エンジン消耗部品初期値ドラムを返す
        /// </summary>
        /// <param name="sender">PJLコマンド送受信インターフェース</param>
        /// <param name="printer">プリンタ情報</param>
        /// <returns> エンジン消耗部品初期値ドラム情報</returns>
        public string GetClearDrumLimit(IComPjlSender sender, IPrinter printer)
        {
            // PJLを再初期化
            sender.ResetResponse();

            // PJLコマンドをセットしてプリンタに送信
            string receive = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getClearDrumLimit, true);

            // The empty-reply check is applied to the cleared sender's response.
            if (String.IsNullOrEmpty(receive))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // 応答内容がFAILEDの場合はエラーとする
            if (receive.Contains("FAILED"))
            {
                throw new GaiaException(@"GetKakinEntityLogAll failed", GaiaError.USERERR_WEBSERVICE, GaiaLevel.TYPE4);
            }

            // This is the same conversion as the IP-only overload, so a caller gets the same
            // string from either path.
            return this.LimitToString(receive);
        }
        #endregion
    }
}
