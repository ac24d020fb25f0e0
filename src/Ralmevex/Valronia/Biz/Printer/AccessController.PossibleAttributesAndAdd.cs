/*
 * Reads, caches and parses the lists of allowed values that a printer reports for its attributes,
 * adds PIN and CAPM entries on a printer and loads their current attributes, and reads or writes
 * the name/PIN list. Possible-value lists go through GetPossibleAttributes, then a PJL query on a
 * cache miss, then SavePossibleAttributes and ParsePossibleAttributes, which feeds each kept line
 * to InitPossibleAttribute. Each Add method sends a create command and, on a PASSED reply, builds
 * the object with an Init method that queries its attributes and merges the possible values
 * through InitAttribute. Overloads taking an IComPjlSender call its ResetResponse before sending,
 * and an empty device reply raises GaiaException.
 */
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Attribute = Ralmevex.Valronia.Biz.Common.Printer.Attribute;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// Functionality for access control.
    /// </summary>
    public partial class AccessController : IAccessController
    {
        #region IAccessControler Members

        /// <summary>
        /// Initialize Pin Possible Attributes
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="ip">ip</param>
        public static Dictionary<string, List<string>> InitPinPossibleAttributes(IComPjlSender sender, string ip)
        {
            // The sender is reset before the cache lookup, so the reset happens even when the
            // cache makes the device query unnecessary.
            sender.ResetResponse();
            Dictionary<string, List<string>> possibles;
            string result;
            // The cache is keyed by the printer id found for this IP, not by the IP itself.
            int pid = PrinterFactory.GetInstance().GetComponent().GetPrinterIdByIp(ip);
            // A cached reply under "pinAttributes" skips the device query entirely; only null or
            // empty counts as a miss.
            result = GetPossibleAttributes(pid, "pinAttributes");
            if (string.IsNullOrEmpty(result))
            {
                // On a miss, the command held in getAllPinPossibleAttributeCommand is sent through
                // the given sender.
                result = PJLInfoGetter.GetPJLInfo(sender, ip, getAllPinPossibleAttributeCommand, true);
                if (string.IsNullOrEmpty(result))
                {
                    // No reply at all is treated as a connection failure rather than as an empty
                    // list.
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.SNMPConnPrinterErr, GaiaLevel.Error);
                }
                else
                {
                    // The raw reply text is cached, not the parsed dictionary, so every call
                    // parses it again.
                    SavePossibleAttributes(pid, "pinAttributes", result);
                }
            }
            // A cached or fresh reply containing FAILED yields null here, not an empty dictionary;
            // InitAttribute later treats null as having no possible values.
            possibles = ParsePossibleAttributes(result);
            return possibles;
        }

        /// <summary>
        /// Initialize CAPM LoginName Possible Attributes
        /// </summary>
        /// <param name="ip">ip</param>
        public static Dictionary<string, List<string>> InitCapmLoginNamePossibleAttributes(string ip)
        {
            Dictionary<string, List<string>> possibles;
            string result;
            int pid = PrinterFactory.GetInstance().GetComponent().GetPrinterIdByIp(ip);
            // Same cache-then-device flow as the PIN version, under the "loginNameAttributes" name
            // of the same printer setting, but with no sender and so no ResetResponse.
            result = GetPossibleAttributes(pid, "loginNameAttributes");
            if (string.IsNullOrEmpty(result))
            {
                result = PJLInfoGetter.GetPJLInfo(ip, getAllCapmLoginNamePossibleAttributeCommand, true);
                if (string.IsNullOrEmpty(result))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.SNMPConnPrinterErr, GaiaLevel.Error);
                }
                else
                {
                    SavePossibleAttributes(pid, "loginNameAttributes", result);
                }
            }
            possibles = ParsePossibleAttributes(result);
            return possibles;
        }

        /// <summary>
        /// Initialize CAPM LoginName Possible Attributes
        /// </summary>
        /// <param name="ip">ip</param>
        /// <param name="sender">sender</param>
        public static Dictionary<string, List<string>> InitCapmLoginNamePossibleAttributes(IComPjlSender sender, string ip)
        {
            sender.ResetResponse();
            Dictionary<string, List<string>> possibles;
            string result;
            int pid = PrinterFactory.GetInstance().GetComponent().GetPrinterIdByIp(ip);
            // Shares the "loginNameAttributes" entry with the IP-only overload, so whichever runs
            // first fills the cache for both, unless the reply contains FAILED.
            result = GetPossibleAttributes(pid, "loginNameAttributes");
            if (string.IsNullOrEmpty(result))
            {
                result = PJLInfoGetter.GetPJLInfo(sender, ip, getAllCapmLoginNamePossibleAttributeCommand, true);
                if (string.IsNullOrEmpty(result))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.SNMPConnPrinterErr, GaiaLevel.Error);
                }
                else
                {
                    SavePossibleAttributes(pid, "loginNameAttributes", result);
                }
            }
            possibles = ParsePossibleAttributes(result);
            return possibles;
        }

        /// <summary>
        /// Initialize Pin Possible Attributes From Database
        /// </summary>
        /// <param name="ip">ip</param>
        public static Dictionary<string, List<string>> InitPinPossibleAttributesFromDB(string ip)
        {
            Dictionary<string, List<string>> possibles;
            string result;
            int pid = PrinterFactory.GetInstance().GetComponent().GetPrinterIdByIp(ip);

            // Only the cache is read: there is no device query and no exception, a missing entry
            // gives an empty dictionary, and a cached FAILED reply gives null.
            result = GetPossibleAttributes(pid, "pinAttributes");
            possibles = ParsePossibleAttributes(result);
            return possibles;
        }

        /// <summary>
        /// Get Possible Attributes
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="name">name</param>
        /// <returns></returns>
        private static string GetPossibleAttributes(int id, string name)
        {
            SettingInfo info;
            // Settings are grouped under "PrinterSetting" with the printer id as text for the key;
            // each possible-value reply is one named entry in that setting's Info map.
            info = SettingFactory.GetInstance().GetComponent().GetNormalSetting("PrinterSetting", Convert.ToString(id));
            // A missing setting and a missing name both return null, which callers treat as a
            // cache miss.
            if (null == info || !info.Info.ContainsKey(name))
            {
                return null;
            }
            return info.Info[name];
        }

        /// <summary>
        /// Save Possible Attributes
        /// </summary>
        /// <param name="pid">pid</param>
        /// <param name="name">name</param>
        /// <param name="result">result</param>
        /// <returns></returns>
        private static void SavePossibleAttributes(int pid, string name, string result)
        {
            // A reply that contains "FAILED" parses to null and is not written, so the device is
            // asked again on the next call.
            if (result.Contains("FAILED"))
            {
                return;
            }
            // The written SettingInfo carries just this one name under the printer's key.
            SettingFactory.GetInstance().GetComponent().SetNormalSetting(
                "PrinterSetting",
                new SettingInfo()
                {
                    Key = Convert.ToString(pid),
                    Info = new Dictionary<string, string>()
                        {
                            { name, result }
                        }
                });
        }

        /// <summary>
        /// Parse Possible Attributes
        /// </summary>
        /// <param name="result">result</param>
        /// <returns></returns>
        private static Dictionary<string, List<string>> ParsePossibleAttributes(string result)
        {
            string attrName = null;
            Dictionary<string, List<string>> possibles;
            // tmp is the value list for the current attribute; it is passed by ref to
            // InitPossibleAttribute, which swaps in a new list each time another header starts.
            List<string> tmp = new List<string>();
            possibles = new Dictionary<string, List<string>>();
            // Null or empty input gives an empty dictionary, while a FAILED reply gives null, so
            // callers can tell the two apart.
            if (string.IsNullOrEmpty(result))
            {
                return possibles;
            }
            if (result.Contains("FAILED"))
            {
                return null;
            }
            // The reply is split on CRLF only, so a line ending in a bare LF stays joined to the
            // next line.
            string[] tmps = Regex.Split(result, "\\r\\n");
            // Two kinds of line survive. One is a header shaped like "NAME = VALUE [...]", where
            // name and value hold only letters, digits or commas and the line ends with a
            // bracketed part. The other is any line with a tab followed by a letter, digit or
            // comma. So "MODE = A [2 LIST]" is a header, "\tB" is a value line, and "OK" or a
            // blank line is dropped.
            string[] datas = tmps.Where<string>(s => Regex.IsMatch(s, @"^[a-z,A-Z,0-9]* *= *[a-z,A-Z,0-9]* +[[].*[]]$") || Regex.IsMatch(s, @"[\t][a-z,A-Z,0-9]")).ToArray<string>();
            foreach (string attr in datas)
            {
                // Lines must be fed in reply order, because attrName, tmp and possibles carry
                // state from call to call; reordering them would attach values to the wrong name.
                InitPossibleAttribute(attr, ref attrName, ref tmp, ref possibles);
            }
            // The final null call flushes the last attribute, which is otherwise stored only when
            // the next header arrives. For "MODE = A [2 LIST]", "\tA", "\tB", "SIZE = X [1 LIST]",
            // "\tX", MODE -> [A, B] is stored at the SIZE header and SIZE -> [X] at this flush.
            InitPossibleAttribute(null, ref attrName, ref tmp, ref possibles);
            return possibles;
        }
        #region capm application functions controller
        /// <summary>
        /// Add Capm Application
        /// </summary>
        /// <param name="capmApplicationName">capmApplicationName</param>
        /// <returns>CapmApplication</returns>
        public CapmApplication AddCapmApplication(IPrinter printer, string capmApplicationName)
        {
            // The application name fills the placeholder in addCapmApplicationCommand.
            string command = string.Format(addCapmApplicationCommand, capmApplicationName);
            string result = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), command, true);
            // An empty reply means the device could not be reached and throws; a non-empty reply
            // is checked separately below.
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SNMPConnPrinterErr, GaiaLevel.Error);
            }
            else if (!result.Contains("\r\nPASSED"))
            {
                // A reply lacking PASSED right after a CRLF is taken as a refusal and returns null
                // instead of throwing.
                return null;
            }
            // Only after a successful add is a second query made to load the new entry's
            // attributes, using the possible values from InitCapmApplicationPossibleAttributes.
            return InitCapmApplication(printer.GetBasicProperty("IP"), capmApplicationName, InitCapmApplicationPossibleAttributes(printer.GetBasicProperty("IP")));
        }
        #endregion

        #region capm document functions controller
        /// <summary>
        /// Add Capm Document
        /// </summary>
        /// <param name="capmDocument">capmDocument</param>
        /// <returns>CapmDocument</returns>
        public CapmDocument AddCapmDocument(IPrinter printer, string capmDocument)
        {
            string command = string.Format(addCapmDocumentCommand, capmDocument);
            string result = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), command, true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SNMPConnPrinterErr, GaiaLevel.Error);
            }
            else if (!result.Contains("\r\nPASSED"))
            {
                return null;
            }
            // The document is built with the possible values from
            // InitCapmApplicationPossibleAttributes, the same call the application path uses.
            return InitCapmDocument(printer.GetBasicProperty("IP"), capmDocument, InitCapmApplicationPossibleAttributes(printer.GetBasicProperty("IP")));
        }
        #endregion

        #region capm hostName functions controller
        /// <summary>
        /// Add Capm HostName
        /// </summary>
        /// <param name="capmHostName">capmHostName</param>
        /// <returns>CapmHostName</returns>
        public CapmHostName AddCapmHostName(IPrinter printer, string capmHostName)
        {
            string command = string.Format(addCapmHostNameCommand, capmHostName);
            string result = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), command, true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SNMPConnPrinterErr, GaiaLevel.Error);
            }
            else if (!result.Contains("\r\nPASSED"))
            {
                return null;
            }
            // Same add-then-load flow as the application and document methods, again with
            // InitCapmApplicationPossibleAttributes.
            return InitCapmHostName(printer.GetBasicProperty("IP"), capmHostName, InitCapmApplicationPossibleAttributes(printer.GetBasicProperty("IP")));
        }
        #endregion

        #region capm loginName controller
        /// <summary>
        /// Add Capm Login Name
        /// </summary>
        /// <param name="capmLoginName">Capm Login Name</param>
        /// <returns>CapmLoginName</returns>
        public CapmLoginName AddCapmLoginName(IPrinter printer, string capmLoginName)
        {
            string command = string.Format(addCapmLoginameCommand, capmLoginName);
            string result = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), command, true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SNMPConnPrinterErr, GaiaLevel.Error);
            }
            else if (!result.Contains("\r\nPASSED"))
            {
                return null;
            }
            // Possible values come from the IP-only InitCapmLoginNamePossibleAttributes above, so
            // they may be served from the cache without a device query.
            return InitCapmLoginName(printer.GetBasicProperty("IP"), capmLoginName, InitCapmLoginNamePossibleAttributes(printer.GetBasicProperty("IP")));
        }
        #endregion

        #region pin controller
        /// <summary>
        /// Add Pin
        /// </summary>
        /// <param name="pinId">The pin id</param>
        /// <returns>Pin</returns>
        public Pin AddPin(IPrinter printer, string pinId)
        {
            string command = string.Format(addPinCommand, pinId);
            string result = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), command, true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SNMPConnPrinterErr, GaiaLevel.Error);
            }
            else if (!result.Contains("\r\nPASSED"))
            {
                return null;
            }
            // Possible values come from the IP-only InitPinPossibleAttributes overload.
            return InitPin(printer.GetBasicProperty("IP"), pinId, InitPinPossibleAttributes(printer.GetBasicProperty("IP")));
        }
        #endregion

        #region object init funcions
        private Pin InitPin(string ip, string pinId, Dictionary<string, List<string>> initPossibleAttributes)
        {
            string result;
            // The object is created before the query so that it can still be returned, without
            // attributes, when the device answers FAILED.
            Pin pin = new Pin(pinId, ip);
            // getPinAttributeCommand is formatted with the pin id to ask for the current values of
            // this one entry.
            result = PJLInfoGetter.GetPJLInfo(ip, string.Format(getPinAttributeCommand, pinId), true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SNMPConnPrinterErr, GaiaLevel.Error);
            }
            else if (!result.Contains("FAILED"))
            {
                // A reply containing FAILED skips this step and leaves the attribute list as the
                // constructor made it, so the caller gets an object rather than an error.
                InitAttribute(ref pin.attributes, initPossibleAttributes, result);
            }
            return pin;
        }

        private Pin InitPin(IComPjlSender sender, string ip, string pinId, Dictionary<string, List<string>> initPossibleAttributes)
        {
            // The sender is reset before its query, as in every sender overload here.
            sender.ResetResponse();
            string result;
            Pin pin = new Pin(pinId, ip);
            result = PJLInfoGetter.GetPJLInfo(sender, ip, string.Format(getPinAttributeCommand, pinId), true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SNMPConnPrinterErr, GaiaLevel.Error);
            }
            else if (!result.Contains("FAILED"))
            {
                InitAttribute(ref pin.attributes, initPossibleAttributes, result);
            }
            return pin;
        }

        private CapmApplication InitCapmApplication(string ip, string capmApplicationName, Dictionary<string, List<string>> initPossibleAttributes)
        {
            string result;
            CapmApplication capmapp = new CapmApplication(capmApplicationName, ip);
            result = PJLInfoGetter.GetPJLInfo(ip, string.Format(getCapmApplicationAttributeCommand, capmApplicationName), true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SNMPConnPrinterErr, GaiaLevel.Error);
            }
            else if (!result.Contains("FAILED"))
            {
                // Same flow as InitPin: an empty reply throws, FAILED yields a bare object, and
                // any other reply fills the attributes.
                InitAttribute(ref capmapp.attributes, initPossibleAttributes, result);
            }
            return capmapp;
        }

        private CapmApplication InitCapmApplication(IComPjlSender sender, string ip, string capmApplicationName, Dictionary<string, List<string>> initPossibleAttributes)
        {
            sender.ResetResponse();
            string result;
            CapmApplication capmapp = new CapmApplication(capmApplicationName, ip);
            result = PJLInfoGetter.GetPJLInfo(sender, ip, string.Format(getCapmApplicationAttributeCommand, capmApplicationName), true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SNMPConnPrinterErr, GaiaLevel.Error);
            }
            else if (!result.Contains("FAILED"))
            {
                // Identical to the IP-only overload apart from the reset and the sender used for
                // the query.
                InitAttribute(ref capmapp.attributes, initPossibleAttributes, result);
            }
            return capmapp;
        }

        private CapmDocument InitCapmDocument(string ip, string capmDocument, Dictionary<string, List<string>> initPossibleAttributes)
        {
            string result;
            CapmDocument capmdoc = new CapmDocument(capmDocument, ip);
            result = PJLInfoGetter.GetPJLInfo(ip, string.Format(getCapmDocumentAttributeCommand, capmDocument), true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SNMPConnPrinterErr, GaiaLevel.Error);
            }
            else if (!result.Contains("FAILED"))
            {
                // Attributes are filled only from a non-FAILED reply; the possible values are
                // merged in by name.
                InitAttribute(ref capmdoc.attributes, initPossibleAttributes, result);
            }
            return capmdoc;
        }

        private CapmDocument InitCapmDocument(IComPjlSender sender, string ip, string capmDocument, Dictionary<string, List<string>> initPossibleAttributes)
        {
            sender.ResetResponse();
            string result;
            CapmDocument capmdoc = new CapmDocument(capmDocument, ip);
            result = PJLInfoGetter.GetPJLInfo(sender, ip, string.Format(getCapmDocumentAttributeCommand, capmDocument), true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SNMPConnPrinterErr, GaiaLevel.Error);
            }
            else if (!result.Contains("FAILED"))
            {
                InitAttribute(ref capmdoc.attributes, initPossibleAttributes, result);
            }
            return capmdoc;
        }

        private CapmHostName InitCapmHostName(string ip, string capmHostName, Dictionary<string, List<string>> initPossibleAttributes)
        {
            string result;
            CapmHostName capmhost = new CapmHostName(capmHostName, ip);
            result = PJLInfoGetter.GetPJLInfo(ip, string.Format(getCapmHostNameAttributeCommand, capmHostName), true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SNMPConnPrinterErr, GaiaLevel.Error);
            }
            else if (!result.Contains("FAILED"))
            {
                // Same three outcomes as the other Init methods: throw, bare object, or filled
                // object.
                InitAttribute(ref capmhost.attributes, initPossibleAttributes, result);
            }
            return capmhost;
        }

        private CapmHostName InitCapmHostName(IComPjlSender sender, string ip, string capmHostName, Dictionary<string, List<string>> initPossibleAttributes)
        {
            sender.ResetResponse();
            string result;
            CapmHostName capmhost = new CapmHostName(capmHostName, ip);
            result = PJLInfoGetter.GetPJLInfo(sender, ip, string.Format(getCapmHostNameAttributeCommand, capmHostName), true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SNMPConnPrinterErr, GaiaLevel.Error);
            }
            else if (!result.Contains("FAILED"))
            {
                InitAttribute(ref capmhost.attributes, initPossibleAttributes, result);
            }
            return capmhost;
        }

        private CapmLoginName InitCapmLoginName(string ip, string capmLoginName, Dictionary<string, List<string>> initPossibleAttributes)
        {
            string result;
            CapmLoginName capmlogin = new CapmLoginName(capmLoginName, ip);
            result = PJLInfoGetter.GetPJLInfo(ip, string.Format(getCapmLoginNameAttributeCommand, capmLoginName), true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SNMPConnPrinterErr, GaiaLevel.Error);
            }
            else if (!result.Contains("FAILED"))
            {
                // The login name entry gets its attributes here, matched against the login-name
                // possible values.
                InitAttribute(ref capmlogin.attributes, initPossibleAttributes, result);
            }
            return capmlogin;
        }

        private CapmLoginName InitCapmLoginName(IComPjlSender sender, string ip, string capmLoginName, Dictionary<string, List<string>> initPossibleAttributes)
        {
            sender.ResetResponse();
            string result;
            CapmLoginName capmlogin = new CapmLoginName(capmLoginName, ip);
            result = PJLInfoGetter.GetPJLInfo(sender, ip, string.Format(getCapmLoginNameAttributeCommand, capmLoginName), true);
            if (string.IsNullOrEmpty(result))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SNMPConnPrinterErr, GaiaLevel.Error);
            }
            else if (!result.Contains("FAILED"))
            {
                // Same as the IP-only login name overload, through the given sender.
                InitAttribute(ref capmlogin.attributes, initPossibleAttributes, result);
            }
            return capmlogin;
        }

        private void InitAttribute(ref List<Attribute> attributes, Dictionary<string, List<string>> initPossibleAttributes, string result)
        {
            // Each CRLF line is tested on its own; the bracketed header lines of the
            // possible-value format end with ']' and so never match here.
            foreach (string attr in Regex.Split(result, "\\r\\n"))
            {
                // Only plain "NAME = VALUE" lines count: name and value hold letters, digits or
                // commas, spaces may surround '=', and nothing may follow the value. A line with
                // an empty value such as "MODE =" also matches.
                if (Regex.IsMatch(attr, @"^[a-z,A-Z,0-9]* *= *[a-z,A-Z,0-9]*$"))
                {
                    // Neither side may contain '=', so Split yields exactly two parts; spaces next
                    // to '=' stay in them, so "MODE = A" gives "MODE " and " A".
                    string[] var = attr.Split('=');
                    Attribute obj = new Attribute(var[0], var[1]);
                    // A null possibles map is replaced by an empty one, so attributes are still
                    // added, just without possible values.
                    foreach (KeyValuePair<string, List<string>> element in initPossibleAttributes ?? new Dictionary<string, List<string>>())
                    {
                        // Dictionary keys are unique, so at most one entry matches, and the
                        // comparison is exact and case-sensitive.
                        if (element.Key == obj.Name)
                        {
                            obj.PossibleValues = element.Value;
                        }
                    }
                    // Every matching line is added, even when no possible values were found, and a
                    // repeated name is kept as a separate entry.
                    attributes.Add(obj);
                }
            }
        }

        /// <summary>
        /// Handles one line of the possible-value reply, updating the caller's current name and
        /// list through the ref parameters.
        /// </summary>
        private static void InitPossibleAttribute(string attr, ref string name, ref List<string> list, ref Dictionary<string, List<string>> possibleAttributes)
        {
            // A null or empty line is the end marker that stores the pending attribute; if no
            // header has been seen, nothing is stored.
            if (string.IsNullOrEmpty(attr))
            {
                if (name != null)
                {
                    possibleAttributes.Add(name, list);
                }
            }
            else if (!attr.StartsWith("\t"))
            {
                // The first header only records its name; any values gathered before it stay in
                // the current list and end up belonging to it.
                if (name == null)
                {
                    // The name is the text before the first '=', trimmed, so "MODE = A [2 LIST]"
                    // gives "MODE".
                    name = attr.Split('=')[0].Trim();
                }
                else
                {
                    // Dictionary.Add throws ArgumentException if the same name appears twice in
                    // one reply.
                    possibleAttributes.Add(name, list);
                    name = attr.Split('=')[0].Trim();
                    // A fresh list is needed because the stored one now belongs to the dictionary;
                    // reusing it would mix two attributes' values.
                    list = new List<string>();
                };
            }
            else
            {
                // Every tab is removed from the value line, not only the leading one, so "\tA\tB"
                // becomes "AB".
                list.Add(Regex.Replace(attr, "[\t]", string.Empty));
            }
        }
        #endregion
        #region NamePin functions controller
        /// <summary>
        /// Get NamePin List
        /// </summary>
        /// <returns></returns>
        public List<KeyValuePair<string, string>> GetNamePinList(IPrinter printer)
        {
            List<byte> result;
            // The command gets a CRLF appended and is sent with no payload, and the reply is read
            // as bytes rather than text.
            result = PJLInfoGetter.GetPJLInfoWithBytesDataEx(printer.GetBasicProperty("IP"), getNamPinListCommand + "\r\n", null, true);
            // A null or empty byte reply throws, whereas the converters below return null.
            if (result == null || result.Count == 0)
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SNMPConnPrinterErr, GaiaLevel.Error);
            }
            // Null comes back when the byte-to-text converter returns null.
            return DoConvertCanNotReadDataToListEx(result);
        }

        /// <summary>
        /// Get NamePin List
        /// </summary>
        /// <returns></returns>
        public List<KeyValuePair<string, string>> GetNamePinList(IComPjlSender sender, IPrinter printer)
        {
            // The reset happens once, before the single request.
            sender.ResetResponse();
            List<byte> result;
            result = PJLInfoGetter.GetPJLInfoWithBytesDataEx(sender, printer.GetBasicProperty("IP"), getNamPinListCommand + "\r\n", null, true);
            if (result == null || result.Count == 0)
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.SNMPConnPrinterErr, GaiaLevel.Error);
            }
            return DoConvertCanNotReadDataToListEx(result);
        }

        /// <summary>
        /// Convert CanNotReadData To List<KeyValuePair<string, string>>
        /// </summary>
        /// <param name="result">result data</param>
        /// <returns>List</returns>
        private List<KeyValuePair<string, string>> DoConvertCanNotReadDataToList(string result)
        {
            string listStr;
            listStr = DoConvertCanNotReadDataTString(result);
            if (listStr == null)
            {
                return null;
            }
            // Each line holding a tab becomes a pair: the text before the first tab and the text
            // between the first and second tab. So "name1\t0001" gives (name1, 0001), and any
            // third field is dropped.
            string[] tmpDatas = Regex.Split(listStr, "\r\n");
            List<KeyValuePair<string, string>> dataList = new List<KeyValuePair<string, string>>();
            foreach (string data in tmpDatas)
            {
                if (!string.IsNullOrEmpty(listStr.Trim()) && data.Contains("\t"))
                {
                    dataList.Add(new KeyValuePair<string, string>(data.Split('\t')[0], data.Split('\t')[1]));
                }
            }
            // Lines without a tab are skipped, so a reply with only status lines yields an empty
            // list, not null.
            return dataList;
        }
        /// <summary>
        /// Convert CanNotReadData To List<KeyValuePair<string, string>>
        /// </summary>
        /// <param name="result">result data</param>
        /// <returns>List</returns>
        private List<KeyValuePair<string, string>> DoConvertCanNotReadDataToListEx(List<byte> result)
        {
            string listStr;
            listStr = DoConvertCanNotReadDataTStringEx(result);
            if (listStr == null)
            {
                return null;
            }
            // Same line rules as the string version; only the conversion from bytes differs.
            string[] tmpDatas = Regex.Split(listStr, "\r\n");
            List<KeyValuePair<string, string>> dataList = new List<KeyValuePair<string, string>>();
            foreach (string data in tmpDatas)
            {
                if (!string.IsNullOrEmpty(listStr.Trim()) && data.Contains("\t"))
                {
                    dataList.Add(new KeyValuePair<string, string>(data.Split('\t')[0], data.Split('\t')[1]));
                }
            }
            return dataList;
        }
        /// <summary>
        /// Set NamePin
        /// </summary>
        /// <param name="namePins">namPin's list</param>
        public List<KeyValuePair<string, string>> SetNamePin(IPrinter printer, List<KeyValuePair<string, string>> namePins)
        {
            List<KeyValuePair<string, string>> ret = new List<KeyValuePair<string, string>>();
            // ListSeparate splits the pairs into batches, and each batch is sent as its own
            // command.
            List<List<KeyValuePair<string, string>>> list = ListSeparate(namePins);
            byte[] sendData;
            List<byte> sendBytes;
            string result;
            foreach (List<KeyValuePair<string, string>> l in list)
            {
                int numTuples;
                int length;
                // DoConvertToCanNotReadData builds the batch payload and reports the tuple count
                // and byte length that the command header must carry.
                sendData = DoConvertToCanNotReadData(l, out numTuples, out length);
                // The header is setNamPinListCommand formatted with the length first and then the
                // tuple count, followed by CRLF.
                sendBytes = PJLInfoGetter.GetPJLInfoWithBytesDataEx(printer.GetBasicProperty("IP"), string.Format(setNamPinListCommand, length, numTuples) + "\r\n", sendData, true);
                if (sendBytes == null || sendBytes.Count == 0)
                {
                    // A batch with no reply throws at once; batches before it have already been
                    // sent and are not undone here.
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.SNMPConnPrinterErr, GaiaLevel.Error);
                }
                result = DoConvertCanNotReadDataTStringEx(sendBytes);
                // Only replies containing FAILED are parsed, and their tab-separated pairs are
                // collected; replies without FAILED add nothing.
                if (result.Contains("FAILED"))
                {
                    ret.AddRange(DoConvertCanNotReadDataToListEx(sendBytes));
                }
            }
            // Null means no batch reply produced any pairs, which includes every batch succeeding;
            // a non-null list holds the pairs taken from FAILED replies.
            if (ret.Count == 0)
            {
                return null;
            }
            return ret;
        }
        /// <summary>
        /// Set NamePin
        /// </summary>
        /// <param name="namePins">namPin's list</param>
        public List<KeyValuePair<string, string>> SetNamePin(IComPjlSender sender, IPrinter printer, List<KeyValuePair<string, string>> namePins)
        {
            // The sender is reset once before all batches, not once per batch.
            sender.ResetResponse();
            List<KeyValuePair<string, string>> ret = new List<KeyValuePair<string, string>>();
            List<List<KeyValuePair<string, string>>> list = ListSeparate(namePins);
            byte[] sendData;
            List<byte> sendBytes;
            string result;
            foreach (List<KeyValuePair<string, string>> l in list)
            {
                int numTuples;
                int length;
                sendData = DoConvertToCanNotReadData(l, out numTuples, out length);
                // Same batch flow as the overload above, but sent through the given sender.
                sendBytes = PJLInfoGetter.GetPJLInfoWithBytesDataEx(sender, printer.GetBasicProperty("IP"), string.Format(setNamPinListCommand, length, numTuples) + "\r\n", sendData, true);
                if (sendBytes == null || sendBytes.Count == 0)
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.SNMPConnPrinterErr, GaiaLevel.Error);
                }
                result = DoConvertCanNotReadDataTStringEx(sendBytes);
                if (result.Contains("FAILED"))
                {
                    ret.AddRange(DoConvertCanNotReadDataToListEx(sendBytes));
                }
            }
            // As above, null means no FAILED reply contributed any pairs.
            if (ret.Count == 0)
            {
                return null;
            }
            return ret;
        }
        #endregion
        #endregion
    }
}
