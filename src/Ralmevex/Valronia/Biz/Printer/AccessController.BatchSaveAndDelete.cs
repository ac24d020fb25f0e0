/*
 * Sends batched PJL commands to a printer to store or delete access-control entries (PINs, CAPM
 * login names, applications, documents and host names), and reads host-name entries back with
 * their attributes. Each public method resets the sender's response, splits its input into groups
 * and builds one formatted command line per entry in each group. It passes the group size to the
 * sender and sends the text to the printer's IP through PJLInfoGetter. The reply is split on
 * form-feed characters, and every segment holding a CRLF followed by FAILED becomes a (name,
 * reason) pair, while an empty reply throws a GaiaException. Failures from all groups are merged,
 * and null is returned when there are none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.Text.RegularExpressions;
using Attribute = Ralmevex.Valronia.Biz.Common.Printer.Attribute;

namespace Ralmevex.Valronia.Biz.Printer
{
    public partial class AccessController : IAccessController
    {
        #region

        /// <summary>
        /// 全属性を取得して、capmHostNameに存在するホスト名を全て取得する
        /// </summary>
        /// <returns>ホスト名情報のリスト</returns>
        private List<CapmHostName> InitCapmHostName(IComPjlSender sender, string ip, List<string> capmHostName,
            Dictionary<string, List<string>> initPossibleAttributes)
        {
            // Clears any earlier reply held by the sender before this query; the save and delete
            // methods below also do this once at their start.
            sender.ResetResponse();
            var capmHostNameList = new List<CapmHostName>();

            // One query line per host name, each formed by putting the name into
            // getCapmHostNameAttributeCommand and ending in CRLF; the whole list is sent at once
            // without grouping.
            string command = PjlCommandMontage(getCapmHostNameAttributeCommand, capmHostName);
            // Passes the number of command lines, which equals the number of host names in the
            // query.
            sender.SetPjlNumber(capmHostName.Count);
            var result = PJLInfoGetter.GetPJLInfo(sender, ip, command, true);

            // An empty or null reply is treated as a connection failure and aborts the whole read.
            if (string.IsNullOrEmpty(result))
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.URL_NOT_EXIST, GaiaLevel.FATAL);

            // Each form-feed-separated segment is handled as the reply for one entry.
            var splitResult = Regex.Split(result, "\x000c");
            foreach (var s in splitResult)
            {
                // Failed entries are skipped, so the returned list can be shorter than
                // capmHostName.
                if (!(s.Contains("\r\nFAILED")))
                {
                    // The name is the text between the first two double quotes; index 1 of the
                    // split is read, so every segment without the FAILED marker must contain a
                    // quote.
                    CapmHostName tempCapmHostName = new CapmHostName(Regex.Split(s, "\"")[1].Trim(), ip);
                    // InitAttribute fills the new entry's attribute field from the same segment,
                    // using initPossibleAttributes.
                    InitAttribute(ref tempCapmHostName.attributes, initPossibleAttributes, s);
                    capmHostNameList.Add(tempCapmHostName);
                }

            }
            return capmHostNameList;
        }
        #endregion

        #region SetMethod
        /// <summary>
        /// Writes all attributes of each PIN, keyed by GetId, and returns the PINs the printer
        /// reported as failed with their reason.
        /// </summary>
        public List<KeyValuePair<string, string>> SavePin(IComPjlSender sender, IPrinter printer, List<Pin> pinList)
        {
            sender.ResetResponse();
            var failList = new List<KeyValuePair<string, string>>();
            // Groups are sent one after another, and a later group is sent only if every earlier
            // one got a non-empty reply.
            var separatedList = ListSeparate(pinList);
            foreach (var list in separatedList)
            {
                var pinAttributes = new Dictionary<string, List<Attribute>>();

                foreach (var pin in list)
                {
                    // Edits this PIN's attribute list in place before it goes into the command, so
                    // the caller's Pin objects keep the edits.
                    AttributeCheck(pin);
                    // Dictionary.Add throws ArgumentException if two PINs in the same group share
                    // an id.
                    pinAttributes.Add(pin.GetId(), pin.attributes);
                }

                // Each entry becomes one line: the formatted command, a double quote, the
                // attributes joined by spaces, a closing quote and CRLF.
                var command = PjlCommandAttributeMontage(setAllPinAttributeCommand, pinAttributes);
                // Tells the sender how many command lines this group holds.
                sender.SetPjlNumber(list.Count);
                var result = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), command, true);

                // Thrown mid-loop, this discards the failures already collected, and groups sent
                // earlier are not undone here.
                if (string.IsNullOrEmpty(result))
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.URL_NOT_EXIST, GaiaLevel.FATAL);

                var resultFail = Regex.Split(result, "\x000c");
                foreach (var s in resultFail)
                {
                    if (s.Contains("\r\nFAILED"))
                    {
                        // Key is the text after the first equals sign up to the next space; value
                        // is the second CRLF-delimited line. For a segment A=B C\r\nFAILED X the
                        // key is B and the value is FAILED X.
                        failList.Add(new KeyValuePair<string, string>(Regex.Split(Regex.Split(s, "=")[1].Trim(), " ")[0].Trim(), Regex.Split(s, "\r\n")[1].Trim()));
                    }
                }
            }

            // Callers must test for null, because no failures yields null rather than an empty
            // list.
            if (failList.Count == 0)
            {
                return null;
            }

            return failList;
        }

        /// <summary>
        /// Reconciles related attributes of one PIN. One pass first records which names and OFF
        /// values are present, and only then is the list changed, so the flags reflect the
        /// attributes as passed in even after removals.
        /// </summary>
        private void AttributeCheck(Pin pinId)
        {

            bool isPinRestricted = false;//PN制限新規
            bool isPinColorRestricted = false;//Pn色カラー新規
            bool isPCPRINTChanged = false;//PC印刷変更
            bool isPRINTChanged = false;//印刷機能変更
            bool isSCANTOPRNChanged = false;//スキャン to 印刷機能変更
            bool isUSBMEMORYTOPRNChanged = false;//USB ダイレクト印刷機能変更

            // Names and values are compared with ==, which is ordinal, so case must match exactly.
            foreach (Attribute attr in pinId.attributes)
            {
                if (attr.Name == "PCPRN")
                {
                    isPinRestricted = true;
                }
                if (attr.Name == "PCPRNCOL")
                {
                    isPinColorRestricted = true;
                }
                if (attr.Name == "PCPRN" && attr.Value == "OFF")
                {
                    isPCPRINTChanged = true;
                }
                if (attr.Name == "PRINT" && attr.Value == "OFF")
                {
                    isPRINTChanged = true;
                }
                if (attr.Name == "SCANTOPRN" && attr.Value == "OFF")
                {
                    isSCANTOPRNChanged = true;
                }
                if (attr.Name == "USBMEMORYTOPRN" && attr.Value == "OFF")
                {
                    isUSBMEMORYTOPRNChanged = true;
                }
            }

            // 新規判定
            if (isPinRestricted)
            {
                // When PCPRN is present, the first PRINT attribute is removed. The break is
                // needed: removing from the list that Where is enumerating would throw
                // InvalidOperationException on the next step.
                foreach (var attr in pinId.attributes.Where(attribute => attribute.Name == "PRINT"))
                {
                    pinId.attributes.Remove(attr);
                    break;
                }
            }
            if (isPinColorRestricted)
            {
                // When PCPRNCOL is present, the first COLOR attribute is removed in the same way.
                foreach (var attr in pinId.attributes.Where(attribute => attribute.Name == "COLOR"))
                {
                    pinId.attributes.Remove(attr);
                    break;
                }
            }
            if (isPCPRINTChanged)
            {
                // If PCPRN was OFF, only the first PCPRNCOL entry is switched to OFF; nothing is
                // added when no such entry exists.
                foreach (var attr in pinId.attributes.Where(attribute => attribute.Name == "PCPRNCOL"))
                {
                    attr.Value = "OFF";
                    break;
                }
            }
            if (isPRINTChanged)
            {
                // PRINT set to OFF forces the first remaining COLOR to OFF. Example: with PCPRNCOL
                // present, PRINT OFF and two COLOR entries, the first COLOR is removed above and
                // the second is set OFF here; with a single COLOR, none is left to change.
                foreach (var attr in pinId.attributes.Where(attribute => attribute.Name == "COLOR"))
                {
                    attr.Value = "OFF";
                    break;
                }
            }
            if (isSCANTOPRNChanged)
            {
                // SCANTOPRN set to OFF switches off the first SCANTOPRNCOL entry, if there is one.
                foreach (var attr in pinId.attributes.Where(attribute => attribute.Name == "SCANTOPRNCOL"))
                {
                    attr.Value = "OFF";
                    break;
                }
            }
            if (isUSBMEMORYTOPRNChanged)
            {
                // USBMEMORYTOPRN set to OFF switches off the first USBMEMORYTOPRNCOL entry in the
                // same way.
                foreach (var attr in pinId.attributes.Where(attribute => attribute.Name == "USBMEMORYTOPRNCOL"))
                {
                    attr.Value = "OFF";
                    break;
                }
            }
        }

        /// <summary>
        /// Follows the same flow as SavePin, but entries are keyed by GetName and the failed name
        /// is read from between the first pair of double quotes.
        /// </summary>
        public List<KeyValuePair<string, string>> SaveCapmLoginName(IComPjlSender sender, IPrinter printer, List<CapmLoginName> capmLoginNameList)
        {
            sender.ResetResponse();
            var failList = new List<KeyValuePair<string, string>>();
            var separatedList = ListSeparate(capmLoginNameList);

            foreach (var list in separatedList)
            {
                var capmLoginNameAttributes = new Dictionary<string, List<Attribute>>();

                foreach (var pin in list)
                {
                    // Resolves to the CapmLoginName overload of AttributeCheck, which only touches
                    // COLOR.
                    AttributeCheck(pin);
                    // Two login names with the same name in one group make Dictionary.Add throw.
                    capmLoginNameAttributes.Add(pin.GetName(), pin.attributes);
                }

                var command = PjlCommandAttributeMontage(setAllCapmLoginNameAttributeCommand, capmLoginNameAttributes);
                sender.SetPjlNumber(list.Count);
                var result = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), command, true);

                if (string.IsNullOrEmpty(result))
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.URL_NOT_EXIST, GaiaLevel.FATAL);

                var resultFail = Regex.Split(result, "\x000c");
                foreach (var s in resultFail)
                {
                    if (s.Contains("\r\nFAILED"))
                    {
                        // Key is the text between the first two double quotes and value the second
                        // CRLF-delimited line; for example X "n1"\r\nFAILED gives (n1, FAILED).
                        failList.Add(new KeyValuePair<string, string>(Regex.Split(s, "\"")[1].Trim(), Regex.Split(s, "\r\n")[1].Trim()));
                    }
                }
            }

            if (failList.Count == 0)
            {
                return null;
            }

            return failList;
        }

        /// <summary>
        /// When any attribute named PRINT has the value OFF, the first COLOR attribute is set to
        /// OFF; the list is never shortened.
        /// </summary>
        private void AttributeCheck(CapmLoginName loginName)
        {
            bool isColorRestricted = false;//ログイン名カラー新規

            foreach (Attribute attr in loginName.attributes)
            {
                if (attr.Name.Equals("PRINT") && attr.Value.Equals("OFF"))
                {
                    isColorRestricted = true;
                }
            }

            // 新規判定
            if (isColorRestricted)
            {
                // The COLOR lookup ignores case under the current culture, whereas the PRINT test
                // is an exact match; the break limits the change to the first match.
                foreach (var attr in loginName.attributes.Where(attribute => attribute.Name.Equals("COLOR", StringComparison.CurrentCultureIgnoreCase)))
                {
                    attr.Value = "OFF";
                    break;
                }
            }
        }

        /// <summary>
        /// Saves application entries by name with no attribute adjustment, and otherwise matches
        /// SaveCapmLoginName.
        /// </summary>
        public List<KeyValuePair<string, string>> SaveCapmApplication(IComPjlSender sender, IPrinter printer, List<CapmApplication> capmApplicatonList)
        {
            sender.ResetResponse();
            var failList = new List<KeyValuePair<string, string>>();
            var separatedList = ListSeparate(capmApplicatonList);

            foreach (var list in separatedList)
            {
                var capmApplicationAttributes = new Dictionary<string, List<Attribute>>();

                foreach (var pin in list)
                {
                    // Duplicate names within a group make Dictionary.Add throw ArgumentException.
                    capmApplicationAttributes.Add(pin.GetName(), pin.attributes);
                }

                var command = PjlCommandAttributeMontage(setAllCapmApplicationAttributeCommand, capmApplicationAttributes);
                sender.SetPjlNumber(list.Count);
                var result = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), command, true);

                if (string.IsNullOrEmpty(result))
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.URL_NOT_EXIST, GaiaLevel.FATAL);

                var resultFail = Regex.Split(result, "\x000c");
                foreach (var s in resultFail)
                {
                    if (s.Contains("\r\nFAILED"))
                    {
                        failList.Add(new KeyValuePair<string, string>(Regex.Split(s, "\"")[1].Trim(), Regex.Split(s, "\r\n")[1].Trim()));
                    }
                }
            }

            if (failList.Count == 0)
            {
                return null;
            }

            return failList;
        }

        /// <summary>
        /// Does the same as SaveCapmApplication for document entries, using
        /// setAllCapmDocumentAttributeCommand.
        /// </summary>
        public List<KeyValuePair<string, string>> SaveCapmDocument(IComPjlSender sender, IPrinter printer, List<CapmDocument> capmDocumentList)
        {
            sender.ResetResponse();
            var failList = new List<KeyValuePair<string, string>>();
            var separatedList = ListSeparate(capmDocumentList);
            foreach (var list in separatedList)
            {
                var capmDocumentAttributes = new Dictionary<string, List<Attribute>>();
                foreach (var pin in list)
                {
                    capmDocumentAttributes.Add(pin.GetName(), pin.attributes);
                }

                var command = PjlCommandAttributeMontage(setAllCapmDocumentAttributeCommand, capmDocumentAttributes);
                sender.SetPjlNumber(list.Count);
                var result = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), command, true);

                if (string.IsNullOrEmpty(result))
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.URL_NOT_EXIST, GaiaLevel.FATAL);

                var resultFail = Regex.Split(result, "\x000c");
                foreach (var s in resultFail)
                {
                    if (s.Contains("\r\nFAILED"))
                    {
                        failList.Add(new KeyValuePair<string, string>(Regex.Split(s, "\"")[1].Trim(), Regex.Split(s, "\r\n")[1].Trim()));
                    }
                }
            }

            if (failList.Count == 0)
            {
                return null;
            }

            return failList;
        }

        /// <summary>
        /// Does the same as SaveCapmApplication for host-name entries, using
        /// setAllCapmHostNameAttributeCommand.
        /// </summary>
        public List<KeyValuePair<string, string>> SaveCapmHostName(IComPjlSender sender, IPrinter printer, List<CapmHostName> capmHostNameList)
        {
            sender.ResetResponse();
            var failList = new List<KeyValuePair<string, string>>();
            var separatedList = ListSeparate(capmHostNameList);
            foreach (var list in separatedList)
            {
                var capmHostNameAttributes = new Dictionary<string, List<Attribute>>();
                foreach (var pin in list)
                {
                    capmHostNameAttributes.Add(pin.GetName(), pin.attributes);
                }

                var command = PjlCommandAttributeMontage(setAllCapmHostNameAttributeCommand, capmHostNameAttributes);
                sender.SetPjlNumber(list.Count);
                var result = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), command, true);

                if (string.IsNullOrEmpty(result))
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.URL_NOT_EXIST, GaiaLevel.FATAL);

                var resultFail = Regex.Split(result, "\x000c");
                foreach (var s in resultFail)
                {
                    if (s.Contains("\r\nFAILED"))
                    {
                        failList.Add(new KeyValuePair<string, string>(Regex.Split(s, "\"")[1].Trim(), Regex.Split(s, "\r\n")[1].Trim()));
                    }
                }
            }

            if (failList.Count == 0)
            {
                return null;
            }

            return failList;
        }        
        #endregion

        #region Delete

        /// <summary>
        /// Deletes PINs by id, with each id filling deletePinCommand once; unlike the save methods,
        /// the reply is read through GetPJLInfoNoRn.
        /// </summary>
        public List<KeyValuePair<string, string>> DeletePin(IComPjlSender sender, IPrinter printer,
            List<string> pinList)
        {
            sender.ResetResponse();
            var failList = new List<KeyValuePair<string, string>>();
            // For a List<string> argument, the ListSeparate method below applies, so groups are at
            // most RESTRICTION_SET_PACK_NUM long.
            var separatedList = ListSeparate(pinList);
            foreach (var list in separatedList)
            {
                var command = PjlCommandMontage(deletePinCommand, list);
                sender.SetPjlNumber(list.Count);
                var result = PJLInfoGetter.GetPJLInfoNoRn(sender, printer.GetBasicProperty("IP"), command, true);

                if (string.IsNullOrEmpty(result))
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.URL_NOT_EXIST, GaiaLevel.FATAL);

                var resultFail = Regex.Split(result, "\x000c");
                foreach (var s in resultFail)
                {
                    if (s.Contains("\r\nFAILED"))
                    {
                        // Key is the text after the first equals sign on the first CRLF-delimited
                        // line, and anything after a second equals sign is dropped; for example
                        // X=1234\r\nFAILED gives (1234, FAILED).
                        failList.Add(new KeyValuePair<string, string>(Regex.Split(Regex.Split(s, "\r\n")[0].Trim(), "=")[1].Trim(),
                            Regex.Split(s, "\r\n")[1].Trim()));
                    }
                }
            }

            if (failList.Count == 0)
            {
                return null;
            }

            return failList;
        }

        /// <summary>
        /// Deletes login names in groups; failed names are read from between the first two double
        /// quotes.
        /// </summary>
        public List<KeyValuePair<string, string>> DeleteCapmLoginName(IComPjlSender sender, IPrinter printer, List<string> capmLoginNameList)
        {
            sender.ResetResponse();
            var failList = new List<KeyValuePair<string, string>>();
            var separatedList = ListSeparate(capmLoginNameList);
            foreach (var list in separatedList)
            {
                var command = PjlCommandMontage(deleteCapmLoginNameCommand, list);
                sender.SetPjlNumber(list.Count);
                var result = PJLInfoGetter.GetPJLInfoNoRn(sender, printer.GetBasicProperty("IP"), command, true);

                if (string.IsNullOrEmpty(result))
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.URL_NOT_EXIST, GaiaLevel.FATAL);

                var resultFail = Regex.Split(result, "\x000c");
                foreach (var s in resultFail)
                {
                    if (s.Contains("\r\nFAILED"))
                    {
                        failList.Add(new KeyValuePair<string, string>(Regex.Split(s, "\"")[1].Trim(), Regex.Split(s, "\r\n")[1].Trim()));
                    }
                }
            }

            if (failList.Count == 0)
            {
                return null;
            }

            return failList;
        }

        /// <summary>
        /// Deletes application entries by name with the same grouping and failure parsing as
        /// DeleteCapmLoginName.
        /// </summary>
        public List<KeyValuePair<string, string>> DeleteCapmApplication(IComPjlSender sender, IPrinter printer, List<string> capmApplicationList)
        {
            sender.ResetResponse();
            var failList = new List<KeyValuePair<string, string>>();
            var separatedList = ListSeparate(capmApplicationList);
            foreach (var list in separatedList)
            {
                var command = PjlCommandMontage(deleteCapmApplicationCommand, list);
                sender.SetPjlNumber(list.Count);
                var result = PJLInfoGetter.GetPJLInfoNoRn(sender, printer.GetBasicProperty("IP"), command, true);

                if (string.IsNullOrEmpty(result))
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.URL_NOT_EXIST, GaiaLevel.FATAL);

                var resultFail = Regex.Split(result, "\x000c");
                foreach (var s in resultFail)
                {
                    if (s.Contains("\r\nFAILED"))
                    {
                        failList.Add(new KeyValuePair<string, string>(Regex.Split(s, "\"")[1].Trim(), Regex.Split(s, "\r\n")[1].Trim()));
                    }
                }
            }

            if (failList.Count == 0)
            {
                return null;
            }

            return failList;
        }

        /// <summary>
        /// Deletes document entries by name with the same grouping and failure parsing as
        /// DeleteCapmLoginName.
        /// </summary>
        public List<KeyValuePair<string, string>> DeleteCapmDocument(IComPjlSender sender, IPrinter printer, List<string> capmDocumentList)
        {
            sender.ResetResponse();
            var failList = new List<KeyValuePair<string, string>>();
            var separatedList = ListSeparate(capmDocumentList);
            foreach (var list in separatedList)
            {
                var command = PjlCommandMontage(deleteCapmDocumentCommand, list);
                sender.SetPjlNumber(list.Count);
                var result = PJLInfoGetter.GetPJLInfoNoRn(sender, printer.GetBasicProperty("IP"), command, true);

                if (string.IsNullOrEmpty(result))
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.URL_NOT_EXIST, GaiaLevel.FATAL);

                var resultFail = Regex.Split(result, "\x000c");
                foreach (var s in resultFail)
                {
                    if (s.Contains("\r\nFAILED"))
                    {
                        failList.Add(new KeyValuePair<string, string>(Regex.Split(s, "\"")[1].Trim(), Regex.Split(s, "\r\n")[1].Trim()));
                    }
                }
            }

            if (failList.Count == 0)
            {
                return null;
            }

            return failList;
        }

        /// <summary>
        /// Deletes host-name entries by name with the same grouping and failure parsing as
        /// DeleteCapmLoginName.
        /// </summary>
        public List<KeyValuePair<string, string>> DeleteCapmHostName(IComPjlSender sender, IPrinter printer, List<string> capmHostNameList)
        {
            sender.ResetResponse();
            var failList = new List<KeyValuePair<string, string>>();
            var separatedList = ListSeparate(capmHostNameList);
            foreach (var list in separatedList)
            {
                var command = PjlCommandMontage(deleteCapmHostNameCommand, list);
                sender.SetPjlNumber(list.Count);
                var result = PJLInfoGetter.GetPJLInfoNoRn(sender, printer.GetBasicProperty("IP"), command, true);

                if (string.IsNullOrEmpty(result))
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.URL_NOT_EXIST, GaiaLevel.FATAL);

                var resultFail = Regex.Split(result, "\x000c");
                foreach (var s in resultFail)
                {
                    if (s.Contains("\r\nFAILED"))
                    {
                        failList.Add(new KeyValuePair<string, string>(Regex.Split(s, "\"")[1].Trim(), Regex.Split(s, "\r\n")[1].Trim()));
                    }
                }
            }

            if (failList.Count == 0)
            {
                return null;
            }

            return failList;
        }
        #endregion

        #region Common

        /// <summary>
        /// 　定義属性を設定値を文字列に結合する
        /// </summary>
        // 複数属性登録用の文字列生成ロジックを作成
        private static string SaveWithCommandEx(string command, IEnumerable<Attribute> attributes)
        {
            // Builds the command, an opening quote and each attribute's ToString form followed by
            // a space, then drops the trailing space and closes the quote. Example: command C with
            // attributes a and b gives C"a b".
            string commandStr = command + "\"";
            foreach (var attribute in attributes)
            {
                commandStr = string.Format("{0}{1}", commandStr, attribute + " ");
            }
            // With no attributes this removes the opening quote instead, so the result is the
            // command followed by a single quote.
            commandStr = commandStr.Substring(0, commandStr.Length - 1);
            commandStr = commandStr + "\"";
            return commandStr;
        }

        /// <summary>
        /// コマンド
        /// </summary>
        private string PjlCommandMontage(string pjlCommand, List<string> nameList)
        {

            string pjlCommandStr = string.Empty;
            foreach (var name in nameList)
            {
                // The name fills the {0} placeholder of pjlCommand and each line ends in CRLF; an
                // empty nameList yields an empty string.
                pjlCommandStr = pjlCommandStr + string.Format(pjlCommand, name) + "\r\n";
            }
            return pjlCommandStr;
        }

        /// <summary>
        /// コマンド
        /// </summary>
        private string PjlCommandAttributeMontage(string pjlCommand, Dictionary<string, List<Attribute>> nameAttributes)
        {
            string pjlCommandStr = string.Empty;
            foreach (var nameAttribute in nameAttributes)
            {
                // Each key fills {0}, and SaveWithCommandEx appends its quoted attribute list,
                // giving one line per dictionary entry in enumeration order.
                pjlCommandStr = pjlCommandStr + SaveWithCommandEx(string.Format(pjlCommand, nameAttribute.Key), nameAttribute.Value) + "\r\n";
            }
            return pjlCommandStr;
        }

        /// <summary>
        /// 文字列リストを設定可能個数づつに分割する
        /// </summary>
        private List<List<string>> ListSeparate(List<string> list)
        {
            var returnList = new List<List<string>>();
            // The group size is parsed from RESTRICTION_SET_PACK_NUM, and a non-numeric value
            // throws FormatException.
            var count = int.Parse(RESTRICTION_SET_PACK_NUM);
            if (list.Count < int.Parse(RESTRICTION_SET_PACK_NUM))
            {
                // A list shorter than the group size is returned as the caller's own instance
                // inside a single group, so an empty list gives one empty group when the size is
                // positive.
                returnList.Add(list);
                return returnList;
            }
            for (var i = 0; i < list.Count;)
            {
                // Skip and Take build new lists. For example, a size of 10 with 25 names gives
                // groups of 10, 10 and 5, and exactly 10 names give one group of 10.
                var tempList = list.Skip(i).Take(count).ToList();
                returnList.Add(tempList);
                i = i + count;
            }
            return returnList;
        }

        #endregion
    }
}
