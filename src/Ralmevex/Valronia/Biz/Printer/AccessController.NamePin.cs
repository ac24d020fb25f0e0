/*
 * Sends PJL requests to the printer named by its "IP" basic property and turns the replies into
 * numbers, strings, dictionaries or lists of failed entries. Each public operation has two
 * overloads. One lets PJLInfoGetter send the request itself. The other first calls ResetResponse
 * on the caller's IComPjlSender and sends through that sender. Every operation raises a null or
 * empty reply as a GaiaException with the connect error code. InitAccessCommandString loads named
 * values from an XML file into the class's static non-public fields of matching name. Command
 * fields declared that way get their text from it, so it must run before those commands are sent.
 * Deletion encodes entries with DoConvertToCanNotReadData and reads the reply back with
 * DoConvertCanNotReadDataTStringEx.
 */
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// アクセス管理クラス
    /// </summary>
    public partial class AccessController : IAccessController
    {
        #region IAccessController メンバ

        /// <summary>
        /// 名寄帳リセット
        /// </summary>
        /// <param name="printer">対象プリンタ</param> 
        public void ResetNamePin(IPrinter printer)
        {
            // The reset command carries no payload. Beyond the empty-reply check, the reply text
            // is not examined, so a reply reporting an error still counts as success.
            String result = PJLInfoGetter.GetPJLInfo(
                printer.GetBasicProperty("IP"),
                resetNamPinListCommand,
                true);
            if (String.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
        }

        /// <summary>
        /// 名寄帳リセット
        /// </summary>
        /// <param name="sender">通信クラス</param> 
        /// <param name="printer">対象プリンタ</param> 
        public void ResetNamePin(IComPjlSender sender, IPrinter printer)
        {
            // Resets the sender's previous response before reuse. Every sender overload in this
            // class does this before sending anything.
            sender.ResetResponse();
            String result = PJLInfoGetter.GetPJLInfo(sender,
                printer.GetBasicProperty("IP"),
                resetNamPinListCommand,
                true);
            if (String.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
        }

        /// <summary>
        /// 名寄帳削除
        /// </summary>
        /// <param name="printer">対象プリンタ</param> 
        /// <param name="namePin">削除対象</param>
        /// <returns>削除に失敗した名寄帳情報</returns>
        public List<KeyValuePair<string, string>> DeleteNamePin(IPrinter printer, List<KeyValuePair<string, string>> namePin)
        {
            // Collects the entries the printer reports as failed, across all batches.
            List<KeyValuePair<string, string>> errorInfo = new List<KeyValuePair<string, string>>();
            // Entries go out in the batches that ListSeparate returns, with one request and one
            // reply per batch.
            List<List<KeyValuePair<string, string>>> list = ListSeparate(namePin);
            foreach (List<KeyValuePair<string, string>> itemList in list)
            {
                Int32 beforeCovertLength;
                Int32 afterCovertLength;
                // Encoding gives the payload bytes plus the two lengths that the command header
                // needs.
                Byte[] command = this.DoConvertToCanNotReadData(itemList, out beforeCovertLength, out afterCovertLength);
                List<Byte> result = PJLInfoGetter.GetPJLInfoWithBytesDataEx(
                    printer.GetBasicProperty("IP"),
                    string.Format(deleteNamPinListCommand, afterCovertLength, beforeCovertLength) + "\r\n",
                    command, true);
                // A missing reply to any batch throws. Failures already gathered from earlier
                // batches are lost with the exception, and earlier batches stay sent.
                if (result == null || result.Count == 0)
                {
                    throw new GaiaException(
                        "JA_WSCONNECTERR",
                        GaiaError.Connect,
                        GaiaLevel.Normal);
                }
                // The reply is decoded with the same pair scheme. Only when the decoded text
                // contains FAILED are the failed entries parsed from the raw reply bytes and
                // added.
                string parseResult = this.DoConvertCanNotReadDataTStringEx(result);
                if (parseResult.Contains("FAILED"))
                {
                    errorInfo.AddRange(this.DoConvertCanNotReadDataToListEx(result));
                }
            }
            // Null, not an empty list, means no batch reported a failure, so callers must check
            // for null.
            if (errorInfo.Count == 0)
            {
                return null;
            }
            return errorInfo;
        }

        /// <summary>
        /// 名寄帳削除
        /// </summary>
        /// <param name="sender">通信クラス</param> 
        /// <param name="printer">対象プリンタ</param> 
        /// <param name="namePin">削除対象</param>
        /// <returns>削除に失敗した名寄帳情報</returns>
        public List<KeyValuePair<string, string>> DeleteNamePin(IComPjlSender sender, IPrinter printer, List<KeyValuePair<string, string>> namePin)
        {
            // Same batch flow as the overload above, except that each batch request goes through
            // the caller's sender.
            sender.ResetResponse();
            List<KeyValuePair<string, string>> errorInfo = new List<KeyValuePair<string, string>>();
            List<List<KeyValuePair<string, string>>> list = ListSeparate(namePin);
            foreach (List<KeyValuePair<string, string>> itemList in list)
            {
                Int32 beforeCovertLength;
                Int32 afterCovertLength;
                Byte[] command = this.DoConvertToCanNotReadData(itemList, out beforeCovertLength, out afterCovertLength);
                List<Byte> result = PJLInfoGetter.GetPJLInfoWithBytesDataEx(sender,
                    printer.GetBasicProperty("IP"),
                    String.Format(deleteNamPinListCommand, afterCovertLength, beforeCovertLength) + "\r\n",
                    command, true);
                if (result == null || result.Count == 0)
                {
                    throw new GaiaException(
                        "JA_WSCONNECTERR",
                        GaiaError.Connect,
                        GaiaLevel.Normal);
                }
                string parseResult = this.DoConvertCanNotReadDataTStringEx(result);
                // A FAILED marker in any batch adds that batch's parsed entries; batches without
                // it add nothing.
                if (parseResult.Contains("FAILED"))
                {
                    errorInfo.AddRange(this.DoConvertCanNotReadDataToListEx(result));
                }
            }
            if (errorInfo.Count == 0)
            {
                return null;
            }
            return errorInfo;
        }

        /// <summary>
        /// コンテンツセキュリティ管理　対象数取得
        /// </summary>
        /// <param name="printer">対象プリンタ</param>
        /// <returns>最大数</returns>
        public Int32 GetPinMaxCount(IPrinter printer)
        {
            // Formatting with no arguments still parses braces in the command text, so a numbered
            // placeholder in it would throw FormatException.
            string result = PJLInfoGetter.GetPJLInfo(
                printer.GetBasicProperty("IP"),
                string.Format(getPinMaxCountCommand),
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            // A reply containing FAILED, or a selected line that is not a decimal integer, becomes
            // -1 rather than an exception.
            return this.TryParseMaxCountResultToInt(result);
        }

        /// <summary>
        /// コンテンツセキュリティ管理　対象数取得
        /// </summary>
        /// <param name="sender">通信クラス</param> 
        /// <param name="printer">対象プリンタ</param>
        /// <returns>最大数</returns>
        public Int32 GetPinMaxCount(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            String result = PJLInfoGetter.GetPJLInfo(sender,
                printer.GetBasicProperty("IP"),
                string.Format(getPinMaxCountCommand),
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            // Same -1 rule as the overload above.
            return this.TryParseMaxCountResultToInt(result);
        }

        /// <summary>
        /// 金融取引関連状態情報取得
        /// </summary>
        /// <param name="printer">対象プリンタ</param>
        /// <returns>金融取引関連状態判定、不可能：&quot;&quot;可能：2進数文字列</returns>
        public String GetKakinVersion(IPrinter printer)
        {
            string result = PJLInfoGetter.GetPJLInfo(
                printer.GetBasicProperty("IP"),
                string.Format(getKakinVersionCommand),
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            // The selected reply line is read as hexadecimal and returned as a binary string. For
            // example, A gives 10, which becomes 1010.
            string output = this.TryParseMaxCountResultToStr(result);
            Int32 count;
            try
            {
                // Text that is not valid hexadecimal, such as a value with a comma, makes the
                // method return the string 0. The parsed count itself is not used further.
                count = Convert.ToInt32(output, 16);
            }
            catch (Exception)
            {
                return 0.ToString();
            }
            // A zero value returns an empty string. A FAILED reply does the same, because its null
            // line converts to 0.
            if (Convert.ToInt32(output, 16) == 0)
            {
                return string.Empty;
            }
            // Int32.Parse with HexNumber reads the same text again to produce the number written
            // in base 2.
            return Convert.ToString(Int32.Parse(output, System.Globalization.NumberStyles.HexNumber), 2);
        }


        /// <summary>
        /// 金融取引関連状態情報取得
        /// </summary>
        /// <param name="sender">通信クラス</param> 
        /// <param name="printer">対象プリンタ</param>
        /// <returns>金融取引関連状態判定、不可能：&quot;&quot;可能：2進数文字列</returns>
        public String GetKakinVersion(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            String result = PJLInfoGetter.GetPJLInfo(sender,
                printer.GetBasicProperty("IP"),
                string.Format(getKakinVersionCommand),
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            // Same hex-to-binary conversion as the overload above: invalid hex gives the string 0,
            // zero or FAILED gives an empty string, and 1F gives 11111.
            String output = this.TryParseMaxCountResultToStr(result);
            Int32 count;
            try
            {
                count = Convert.ToInt32(output, 16);
            }
            catch (Exception)
            {
                return 0.ToString();
            }
            if (Convert.ToInt32(output, 16) == 0)
            {
                return string.Empty;
            }
            return Convert.ToString(Int32.Parse(output, System.Globalization.NumberStyles.HexNumber), 2);
        }

        /// <summary>
        /// コンテンツセキュリティ管理 キー長(ログイン名)
        /// </summary>
        /// <param name="printer">対象プリンタ</param>
        /// <returns>最大数</returns>
        public Int32 GetCapmLoginNameMaxCount(IPrinter printer)
        {
            // Returns the printer's maximum key length, or -1 when the reply reports FAILED or the
            // value is not a decimal integer.
            string result = PJLInfoGetter.GetPJLInfo(
                printer.GetBasicProperty("IP"),
                string.Format(getCapmLoginNameMaxCountCommand),
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            return this.TryParseMaxCountResultToInt(result);
        }

        /// <summary>
        /// コンテンツセキュリティ管理 キー長(ログイン名)
        /// </summary>
        /// <param name="sender">通信クラス</param> 
        /// <param name="printer">対象プリンタ</param>
        /// <returns>最大数</returns>
        public Int32 GetCapmLoginNameMaxCount(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            // Same request and -1 rule as the overload above, sent through the caller's sender.
            string result = PJLInfoGetter.GetPJLInfo(sender,
                printer.GetBasicProperty("IP"),
                string.Format(getCapmLoginNameMaxCountCommand),
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            return this.TryParseMaxCountResultToInt(result);
        }

        /// <summary>
        /// コンテンツセキュリティ管理 キー長(ホスト名)
        /// </summary>
        /// <param name="printer">対象プリンタ</param>
        /// <returns>最大数</returns>
        public Int32 GetCapmHostNameMaxCount(IPrinter printer)
        {
            // Same pattern as the other maximum queries: an empty reply throws, and an unparsable
            // reply gives -1.
            string result = PJLInfoGetter.GetPJLInfo(
                printer.GetBasicProperty("IP"),
                string.Format(getCapmHostNameMaxCountCommand),
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            return this.TryParseMaxCountResultToInt(result);
        }

        /// <summary>
        /// コンテンツセキュリティ管理 キー長(ホスト名)
        /// </summary>
        /// <param name="sender">通信クラス</param> 
        /// <param name="printer">対象プリンタ</param>
        /// <returns>最大数</returns>
        public Int32 GetCapmHostNameMaxCount(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            string result = PJLInfoGetter.GetPJLInfo(sender,
                printer.GetBasicProperty("IP"),
                string.Format(getCapmHostNameMaxCountCommand),
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            return this.TryParseMaxCountResultToInt(result);
        }

        /// <summary>
        /// コンテンツセキュリティ管理 キー長(ドキュメント)
        /// </summary>
        /// <param name="printer">対象プリンタ</param>
        /// <returns>最大数</returns>
        public Int32 GetCapmDocumentMaxCount(IPrinter printer)
        {
            // The document key length is parsed by TryParseMaxCountResultToInt, so FAILED gives
            // -1.
            string result = PJLInfoGetter.GetPJLInfo(
                printer.GetBasicProperty("IP"),
                string.Format(getCapmDocumentMaxCountCommand),
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            return this.TryParseMaxCountResultToInt(result);
        }

        /// <summary>
        /// コンテンツセキュリティ管理 キー長(ドキュメント)
        /// </summary>
        /// <param name="sender">通信クラス</param> 
        /// <param name="printer">対象プリンタ</param>
        /// <returns>最大数</returns>
        public Int32 GetCapmDocumentMaxCount(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            string result = PJLInfoGetter.GetPJLInfo(sender,
                printer.GetBasicProperty("IP"),
                string.Format(getCapmDocumentMaxCountCommand),
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            return this.TryParseMaxCountResultToInt(result);
        }

        /// <summary>
        /// コンテンツセキュリティ管理 キー長(アプリケーション)
        /// </summary>
        /// <param name="printer">対象プリンタ</param>
        /// <returns>最大数</returns>
        public Int32 GetCapmApplicationMaxCount(IPrinter printer)
        {
            // Same query pattern, this time for the application key length.
            string result = PJLInfoGetter.GetPJLInfo(
                printer.GetBasicProperty("IP"),
                string.Format(getCapmApplicationMaxCountCommand),
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            return this.TryParseMaxCountResultToInt(result);
        }

        /// <summary>
        /// コンテンツセキュリティ管理 キー長(アプリケーション)
        /// </summary>
        /// <param name="sender">通信クラス</param> 
        /// <param name="printer">対象プリンタ</param>
        /// <returns>最大数</returns>
        public Int32 GetCapmApplicationMaxCount(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            string result = PJLInfoGetter.GetPJLInfo(sender,
                printer.GetBasicProperty("IP"),
                string.Format(getCapmApplicationMaxCountCommand),
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            return this.TryParseMaxCountResultToInt(result);
        }
    
        /// <summary>
        /// 金融取引関連名寄帳キー最大長取得
        /// </summary>
        /// <param name="printer">対象プリンタ</param>
        /// <returns>最大数</returns>
        public Int32 GetKakinNumMaxName(IPrinter printer)
        {
            // This command is sent unchanged, without string.Format, so braces in its text are
            // sent as written.
            string result = PJLInfoGetter.GetPJLInfo(
                printer.GetBasicProperty("IP"),
                getKakinNumMaxNameCommand,
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            return this.TryParseMaxCountResultToInt(result);
        }


        /// <summary>
        /// 金融取引関連名寄帳キー最大長取得
        /// </summary>
        /// <param name="sender">通信クラス</param> 
        /// <param name="printer">対象プリンタ</param>
        /// <returns>最大数</returns>
        public Int32 GetKakinNumMaxName(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            // Same unformatted command as the overload above, sent through the caller's sender.
            string result = PJLInfoGetter.GetPJLInfo(sender,
                printer.GetBasicProperty("IP"),
                getKakinNumMaxNameCommand,
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            return this.TryParseMaxCountResultToInt(result);
        }

        /// <summary>
        /// 編集ロックカウンタサイズ更新状況取得
        /// </summary>
        /// <param name="printer">対象プリンタ</param>
        /// <returns>最大数</returns>
        public Int32 GetEditLockCounter(IPrinter printer)
        {
            // Also sent unchanged. The reply goes through the same decimal parse, so FAILED gives
            // -1.
            string result = PJLInfoGetter.GetPJLInfo(
                printer.GetBasicProperty("IP"),
                getEditLockCounterCommand,
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            return this.TryParseMaxCountResultToInt(result);
        }

        /// <summary>
        /// 編集ロックカウンタサイズ更新状況取得
        /// </summary>
        /// <param name="sender">通信クラス</param> 
        /// <param name="printer">対象プリンタ</param>
        /// <returns>最大数</returns>
        public Int32 GetEditLockCounter(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            // Same unformatted request as the overload above, sent through the caller's sender.
            string result = PJLInfoGetter.GetPJLInfo(sender,
                printer.GetBasicProperty("IP"),
                getEditLockCounterCommand,
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            return this.TryParseMaxCountResultToInt(result);
        }

        /// <summary>
        /// PJL文から取得されたMaxポリシー数をInt32で返却する
        /// </summary>
        /// <param name="result">PJL文（一行文）</param>
        /// <returns>取得成功した際は正の整数、失敗した際は-1</returns>
        private Int32 TryParseMaxCountResultToInt(string result)
        {
            // Null and empty both give -1, so a printer value of -1 cannot be told apart from a
            // failure.
            string res = this.TryParseMaxCountResultToStr(result);
            if (string.IsNullOrEmpty(res))
            {
                return -1;
            }
            Int32 ret;
            // Only a plain decimal Int32 parses. A value with a comma, or one larger than
            // Int32.MaxValue, returns -1.
            if (Int32.TryParse(res, out ret))
            {
                return ret;
            }
            return -1;
        }

        /// <summary>
        /// PJL文から取得されたMaxポリシー数をstring型で返却する
        /// </summary>
        /// <param name="result">PJL文（一行文）</param>
        /// <returns>PJL文の整数値部分</returns>
        private string TryParseMaxCountResultToStr(string result)
        {
            // A reply that contains FAILED anywhere gives null, whatever its other lines hold.
            if (!result.Contains("FAILED"))
            {
                // The pattern \r\n in regex syntax splits on CRLF. It returns the first line made
                // only of letters, digits and commas. The * also accepts an empty line, and @PJL
                // lines fail because of the @ and spaces. For example, @PJL INFO X, CRLF, 32, CRLF
                // gives 32. If no line qualifies, First throws InvalidOperationException.
                return System.Text.RegularExpressions.Regex.Split(result, "\\r\\n")
                .First(s => System.Text.RegularExpressions.Regex.IsMatch(s, "^[a-z,A-Z,0-9]*$"));
            }
            return null;
        }
        public static void InitAccessCommandString()
        {
            // The path is the Gaia.AbsPath system setting joined with a fixed relative file path.
            // Load throws if that file is missing or is not well-formed XML.
            string path = System.IO.Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"),
                "xml\\Printer\\AccessCommand\\CommandString.xml");
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.Load(path);
            System.Xml.XmlNodeList nodeList = xmlDoc.SelectNodes("Commands/Property");
            var commands = new Dictionary<string, string>();
            // With no Property nodes the dictionary stays empty, and no field is changed.
            if (nodeList != null && nodeList.Count > 0)
            {
                foreach (System.Xml.XmlNode node in nodeList)
                {
                    System.Xml.XmlNode valueNode = node.SelectSingleNode("Value");
                    if (node.Attributes != null)
                    {
                        // Names are lowercased so the field match below ignores case. A Property
                        // with attributes but no Name attribute throws NullReferenceException
                        // here. Two names that differ only in case collide, and Add then throws
                        // ArgumentException.
                        string name = node.Attributes["Name"].Value.ToLowerInvariant();
                        // A Property without a Value child is skipped, so the field of that name
                        // keeps its value.
                        if (valueNode != null)
                        {
                            string value = valueNode.InnerText;
                            commands.Add(name, value);
                        }
                    }
                }
            }
            // Only static non-public fields of AccessController are candidates. They are set with
            // a null target, and instance fields are never touched.
            System.Reflection.FieldInfo[] fields = typeof(AccessController).GetFields(
                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
            foreach (var field in fields.Where(f => commands.ContainsKey(f.Name.ToLowerInvariant())))
            {
                // A field whose name is absent from the file keeps its current value. A field
                // whose type cannot hold a string makes SetValue throw.
                field.SetValue(null, commands[field.Name.ToLowerInvariant()]);
            }
        }

        /// <summary>
        /// Saas系プロダクト使用可不可取得
        /// </summary>
        /// <param name="printer">対象プリンタ</param>
        /// <returns>１番セキュリティopen2.0、２番セキュリティopen3.0、３番ドキュメントコア</returns>
        public Dictionary<String, String> GetVelrotroSystem(IPrinter printer)
        {
            string result = PJLInfoGetter.GetPJLInfo(
                printer.GetBasicProperty("IP"),
                getVelrotroSystemCommand,
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            // The raw reply is handed to ParseIC_CardResult, which builds the returned dictionary.
            return this.ParseIC_CardResult(result);
        }


        /// <summary>
        /// Saas系プロダクト使用可不可取得
        /// </summary>
        /// <param name="sender">通信クラス</param> 
        /// <param name="printer">対象プリンタ</param>
        /// <returns>１番セキュリティopen2.0、２番セキュリティopen3.0、３番ドキュメントコア</returns>
        public Dictionary<String, String> GetVelrotroSystem(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            string result = PJLInfoGetter.GetPJLInfo(sender,
                printer.GetBasicProperty("IP"),
                getVelrotroSystemCommand,
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            // Same parsing as the overload above, with the request sent through the caller's
            // sender.
            return this.ParseIC_CardResult(result);
        }

        /// <summary>
        /// ＳＤリスト取得
        /// </summary>
        /// <param name="printer">対象プリンタ</param>
        /// <param name="name">格納場所</param>
        /// <param name="entry">取得位置</param>
        /// <param name="count">取得ファイル最大数</param>
        /// <returns>SDディレクトリの下のファイル名</returns>
        public Dictionary<String, String> GetFsdirlist(IPrinter printer, string name = "1:\\\\common", Int32 entry = 3, Int32 count = 10)
        {
            string result = PJLInfoGetter.GetPJLInfo(
                printer.GetBasicProperty("IP"),
                string.Format(getFsdirlist, name, entry, count),
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            // The directory listing reply is parsed by the same ParseIC_CardResult used for the
            // system query.
            return this.ParseIC_CardResult(result);
        }


        /// <summary>
        /// ＳＤリスト取得
        /// </summary>
        /// <param name="sender">通信クラス</param>
        /// <param name="printer">対象プリンタ</param>
        /// <param name="name">格納場所</param>
        /// <param name="entry">取得位置</param>
        /// <param name="count">取得ファイル最大数</param>
        /// <returns>SDディレクトリの下のファイル名</returns>
        public Dictionary<String, String> GetFsdirlist(IComPjlSender sender, IPrinter printer, string name = "1:\\\\common", Int32 entry = 3, Int32 count = 10)
        {
            sender.ResetResponse();
            string result = PJLInfoGetter.GetPJLInfo(sender,
                printer.GetBasicProperty("IP"),
                string.Format(getFsdirlist, name, entry, count),
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            return this.ParseIC_CardResult(result);
        }

        /// <summary>
        /// 二次認証実行環境取得
        /// </summary>
        /// <param name="printer">対象プリンタ</param>
        /// <returns>１番：１，、２：資産《、セキュリティopen２：２，、セキュリティｏｐen３：３</returns>
        public string DinquireVelrotroICcardSecondAuthable(IPrinter printer)
        {
            string result = PJLInfoGetter.GetPJLInfo(
                printer.GetBasicProperty("IP"),
                string.Format(getICCardMode),
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            // Returns the first non-empty line not starting with @PJL, with every double quote
            // removed, so the line "2" in quotes gives 2. With no such line the result is an empty
            // string.
            string[] results = System.Text.RegularExpressions.Regex.Split(result, "\r\n");
            foreach (string s in results.Where(s => !s.StartsWith("@PJL") && !string.IsNullOrEmpty(s)))
            {
                return System.Text.RegularExpressions.Regex.Replace(s, @"[""]", string.Empty);
            }
            return string.Empty;
        }

        /// <summary>
        /// 二次認証実行環境取得
        /// </summary>
        /// <param name="sender">通信クラス</param>
        /// <param name="printer">対象プリンタ</param>
        /// <returns>１番：１，、２：資産《、セキュリティopen２：２，、セキュリティｏｐen３：３</returns>
        public string DinquireVelrotroICcardSecondAuthable(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            string result = PJLInfoGetter.GetPJLInfo(sender,
                printer.GetBasicProperty("IP"),
                string.Format(getICCardMode),
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            // Same line selection and quote removal as the overload above.
            string[] results = System.Text.RegularExpressions.Regex.Split(result, "\r\n");
            foreach (string s in results.Where(s => !s.StartsWith("@PJL") && !string.IsNullOrEmpty(s)))
            {
                return System.Text.RegularExpressions.Regex.Replace(s, @"[""]", string.Empty);
            }
            return string.Empty;
        }

        /// <summary>
        /// Java機能マップ情報取得
        /// </summary>
        /// <param name="printer">対象プリンタ</param>
        /// <returns>Java２０，２０＝「IP+涜プリンタ側ＩＤ」に関するＪａｖａ機能マップ情報が登録されている。２０以外＝情報番号に該当するＪａｖａ機能マップ情報が登録されていない。</returns>
        public string DinquireVelrotroJavaFunctionMap(IPrinter printer)
        {
            string result = PJLInfoGetter.GetPJLInfo(
                printer.GetBasicProperty("IP"),
                string.Format(getJavaVMVersion),
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            // Same selection rule: the first non-empty, non-@PJL line, with all double quotes
            // stripped, or an empty string if there is none.
            string[] results = System.Text.RegularExpressions.Regex.Split(result, "\r\n");
            foreach (string s in results.Where(s => !s.StartsWith("@PJL") && !string.IsNullOrEmpty(s)))
            {
                return System.Text.RegularExpressions.Regex.Replace(s, @"[""]", string.Empty);
            }
            return string.Empty;
        }

        /// <summary>
        /// Java機能マップ情報取得
        /// </summary>
        /// <param name="sender">通信クラス</param>
        /// <param name="printer">対象プリンタ</param>
        /// <returns>Java２０，２０＝「IP+涜プリンタ側ＩＤ」に関するＪａｖａ機能マップ情報が登録されている。２０以外＝情報番号に該当するＪａｖａ機能マップ情報が登録されていない。</returns>
        public string DinquireVelrotroJavaFunctionMap(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            string result = PJLInfoGetter.GetPJLInfo(sender,
                printer.GetBasicProperty("IP"),
                string.Format(getJavaVMVersion),
                true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException(
                    "JA_WSCONNECTERR",
                    GaiaError.Connect,
                    GaiaLevel.Normal);
            }
            // Same line selection and quote removal as the overload above, after a request through
            // the caller's sender.
            string[] results = System.Text.RegularExpressions.Regex.Split(result, "\r\n");
            foreach (string s in results.Where(s => !s.StartsWith("@PJL") && !string.IsNullOrEmpty(s)))
            {
                return System.Text.RegularExpressions.Regex.Replace(s, @"[""]", string.Empty);
            }
            return string.Empty;
        }

        #endregion
    }
}
