/*
 * Adds and reads back batches of CAPM applications, documents, host names, login names and PINs on
 * a printer over PJL, and turns the replies into objects that carry attribute lists. Each public
 * method resets the sender and lets ListSeparate split the input into batches. For each batch it
 * builds one command, sets the PJL count and sends the command to the printer's IP. It then splits
 * the reply into form-feed blocks and builds one object per accepted block. Each object's
 * attributes come from a possible-attributes listing, which is cached under the printer id and
 * parsed into a name-to-values dictionary. An empty reply throws GaiaException, and a call that
 * yields no objects returns null.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Attribute = Ralmevex.Valronia.Biz.Common.Printer.Attribute;

namespace Ralmevex.Valronia.Biz.Printer
{
    public partial class AccessController : IAccessController
    {
        #region AccessController Interface

        /// <summary>
        /// Sends one add command per batch and keeps only the blocks the printer marks PASSED. Each
        /// kept block becomes a CapmApplication whose attributes come from the application
        /// possible-attributes listing.
        /// </summary>
        public List<CapmApplication> AddCapmApplication(IComPjlSender sender, IPrinter printer, List<string> capmApplication)
        {
            sender.ResetResponse();
            var apps = new List<CapmApplication>();
            // ListSeparate returns a sequence of sublists. Each sublist gets its own command, and
            // SetPjlNumber is told how many entries that command holds.
            var list = ListSeparate(capmApplication);
            foreach (var newcapmApplication in list)
            {
                var command = PjlCommandMontage(addCapmApplicationCommand, newcapmApplication);
                sender.SetPjlNumber(newcapmApplication.Count);
                var result = PJLInfoGetter.GetPJLInfoNoRn(sender, printer.GetBasicProperty("IP"), command, true);
                if (string.IsNullOrEmpty(result))
                {
                    // An empty reply for any batch ends the whole call. Objects built for earlier
                    // batches are dropped, although their add commands were already sent.
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.WebServiceConnectionError, GaiaLevel.Error);
                }
                else
                {
                    // Arguments are evaluated left to right. The reply is parsed first, then
                    // InitCapmApplicationPossibleAttributesEx resets the sender and, on a cache
                    // miss, sends its own query.
                    apps.AddRange(InitCapmApplicationEx(printer.GetBasicProperty("IP"), AddCapmResultParse(result), InitCapmApplicationPossibleAttributesEx(sender, printer.GetBasicProperty("IP"))));
                }
            }
            // A caller gets null rather than an empty list when no block in any reply was PASSED.
            if (apps.Count == 0)
            {
                return null;
            }
            else
            {
                return apps;
            }
        }



        /// <summary>
        /// Same flow as AddCapmApplication, using the document add command and the
        /// documentAttributes cache entry.
        /// </summary>
        public List<CapmDocument> AddCapmDocument(IComPjlSender sender, IPrinter printer, List<string> capmDocument)
        {
            sender.ResetResponse();
            var docs = new List<CapmDocument>();
            var list = ListSeparate(capmDocument);
            foreach (var newcapmDocument in list)
            {
                var command = PjlCommandMontage(addCapmDocumentCommand, newcapmDocument);
                sender.SetPjlNumber(newcapmDocument.Count);
                var result = PJLInfoGetter.GetPJLInfoNoRn(sender, printer.GetBasicProperty("IP"), command, true);
                if (string.IsNullOrEmpty(result))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.WebServiceConnectionError, GaiaLevel.Error);
                }
                else
                {
                    docs.AddRange(InitCapmDocumentEx(printer.GetBasicProperty("IP"), AddCapmResultParse(result), InitCapmDocumentPossibleAttributesEx(sender, printer.GetBasicProperty("IP"))));
                }
            }
            if (docs.Count == 0)
            {
                return null;
            }
            else
            {
                return docs;
            }
        }



        /// <summary>
        /// Same flow as AddCapmApplication, using the host-name add command and the hostAttributes
        /// cache entry.
        /// </summary>
        public List<CapmHostName> AddCapmHostName(IComPjlSender sender, IPrinter printer, List<string> hostName)
        {
            sender.ResetResponse();

            var hostNames = new List<CapmHostName>();
            var list = ListSeparate(hostName);
            foreach (var newhostName in list)
            {
                var command = PjlCommandMontage(addCapmHostNameCommand, newhostName);
                sender.SetPjlNumber(newhostName.Count);
                var result = PJLInfoGetter.GetPJLInfoNoRn(sender, printer.GetBasicProperty("IP"), command, true);
                if (string.IsNullOrEmpty(result))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.WebServiceConnectionError, GaiaLevel.Error);
                }
                else
                {
                    hostNames.AddRange(InitCapmHostNameEx(printer.GetBasicProperty("IP"), AddCapmResultParse(result), InitCapmHostNamePossibleAttributesEx(sender, printer.GetBasicProperty("IP"))));
                }
            }
            if (hostNames.Count == 0)
            {
                return null;
            }
            else
            {
                return hostNames;
            }
        }

        /// <summary>
        /// For each PASSED block, takes the first line and returns the text after its first '=',
        /// trimmed. For example, "ID = 42\r\nPASSED" gives "42".
        /// </summary>
        private List<string> AddPinResultParse(string pjlResult)
        {
            List<string> results = new List<string>();
            var resultss = Regex.Split(pjlResult, "\f");
            foreach (var str in resultss)
            {
                if (str.Contains("\r\nPASSED"))
                {
                    // A PASSED block whose first line has no '=' throws IndexOutOfRangeException.
                    results.Add(Regex.Split(Regex.Split(str, "\r\n")[0].Trim(), "=")[1].Trim());
                }
            }
            return results;
        }

        /// <summary>
        /// For each PASSED block, returns the text between the first and second double quote,
        /// trimmed. For example, "NAME=\" app1 \"\r\nPASSED" gives "app1". A PASSED block with no
        /// quote throws IndexOutOfRangeException.
        /// </summary>
        private List<string> AddCapmResultParse(string pjlResult)
        {
            List<string> results = new List<string>();
            var resultss = Regex.Split(pjlResult, "\f");
            foreach (var str in resultss)
            {
                if (str.Contains("\r\nPASSED"))
                {
                    results.Add(Regex.Split(str, "\"")[1].Trim());
                }
            }
            return results;
        }

        /// <summary>
        /// Builds one object per name, tied to the given IP, and appends one Attribute per
        /// possible-attributes entry.
        /// </summary>
        private List<CapmLoginName> InitCapmLoginNameEx(string ip, List<string> capmLoginName, Dictionary<string, List<string>> initPossibleAttributes)
        {
            var list = new List<CapmLoginName>();
            foreach (var str in capmLoginName)
            {
                var capmLogin = new CapmLoginName(str, ip);
                // The attributes field is passed by ref, so InitAttributeEx appends straight into
                // this object's own list.
                InitAttributeEx(ref capmLogin.attributes, initPossibleAttributes);
                list.Add(capmLogin);
            }
            return list;
        }

        /// <summary>
        /// Same as InitCapmLoginNameEx, for applications.
        /// </summary>
        private List<CapmApplication> InitCapmApplicationEx(string ip, List<string> capmApplication, Dictionary<string, List<string>> initPossibleAttributes)
        {
            var list = new List<CapmApplication>();
            foreach (var str in capmApplication)
            {
                var capmApp = new CapmApplication(str, ip);
                InitAttributeEx(ref capmApp.attributes, initPossibleAttributes);
                list.Add(capmApp);
            }
            return list;
        }

        /// <summary>
        /// Same as InitCapmLoginNameEx, for documents.
        /// </summary>
        private List<CapmDocument> InitCapmDocumentEx(string ip, List<string> capmApplication, Dictionary<string, List<string>> initPossibleAttributes)
        {
            var list = new List<CapmDocument>();
            foreach (var str in capmApplication)
            {
                var capmDoc = new CapmDocument(str, ip);
                InitAttributeEx(ref capmDoc.attributes, initPossibleAttributes);
                list.Add(capmDoc);
            }
            return list;
        }

        /// <summary>
        /// Same as InitCapmLoginNameEx, for host names.
        /// </summary>
        private List<CapmHostName> InitCapmHostNameEx(string ip, List<string> capmHostName, Dictionary<string, List<string>> initPossibleAttributes)
        {
            var list = new List<CapmHostName>();
            foreach (var str in capmHostName)
            {
                var capmHost = new CapmHostName(str, ip);
                InitAttributeEx(ref capmHost.attributes, initPossibleAttributes);
                list.Add(capmHost);
            }
            return list;
        }

        /// <summary>
        /// Same as InitCapmLoginNameEx, for PINs.
        /// </summary>
        private List<Pin> InitPinEx(string ip, List<string> pinId, Dictionary<string, List<string>> initPossibleAttributes)
        {
            var list = new List<Pin>();
            foreach (var str in pinId)
            {
                var pin = new Pin(str, ip);
                InitAttributeEx(ref pin.attributes, initPossibleAttributes);
                list.Add(pin);
            }
            return list;
        }

        /// <summary>
        /// Each dictionary key has the form "NAME=VALUE". It becomes an Attribute with that name
        /// and that current value, and the key's list is attached as PossibleValues.
        /// </summary>
        private void InitAttributeEx(ref List<Attribute> attributes, Dictionary<string, List<string>> initPossibleAttributes)
        {
            // A null dictionary, as ParsePossibleAttributesEx returns for a FAILED listing, adds
            // no attributes.
            foreach (var str in initPossibleAttributes ?? new Dictionary<string, List<string>>())
            {
                string str2 = str.Key.Split(new char[] { '=' })[0].Trim();
                // For example, the key "COLOR=RED" gives the name "COLOR" and the value "RED". A
                // key without '=' throws IndexOutOfRangeException.
                Attribute item = new Attribute(str2, str.Key.Split(new char[] { '=' })[1].Trim())
                {
                    PossibleValues = str.Value
                };
                attributes.Add(item);
            }
        }

        /// <summary>
        /// Returns the login-name possible attributes. It reads the per-printer cache first and
        /// queries the printer only when the cached text is null or empty.
        /// </summary>
        private static Dictionary<string, List<string>> InitCapmLoginNamePossibleAttributesEx(IComPjlSender sender, string ip)
        {
            sender.ResetResponse();
            // The cache is keyed by printer id, so the IP is mapped to an id before the lookup.
            var printerId = PrinterFactory.GetInstance().GetComponent().GetPrinterIdByIp(ip);
            string result = GetPossibleAttributes(printerId, "loginNameAttributes");
            if (string.IsNullOrEmpty(result))
            {
                result = PJLInfoGetter.GetPJLInfo(sender, ip, getAllCapmLoginNamePossibleAttributeCommand, true);
                if (string.IsNullOrEmpty(result))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.WebServiceConnectionError, GaiaLevel.Error);
                }
                // Only a non-empty reply without FAILED is cached, so a failed reply is asked for
                // again on the next call.
                if (!result.Contains("\r\nFAILED"))
                {
                    SavePossibleAttributes(printerId, "loginNameAttributes", result);
                }
            }
            return ParsePossibleAttributesEx(result);
        }

        /// <summary>
        /// Same lookup as InitCapmLoginNamePossibleAttributesEx, but any non-empty reply is saved,
        /// even one containing FAILED. Such a reply then parses to null on every later read.
        /// </summary>
        private static Dictionary<string, List<string>> InitCapmApplicationPossibleAttributesEx(IComPjlSender sender, string ip)
        {
            sender.ResetResponse();
            var printerId = PrinterFactory.GetInstance().GetComponent().GetPrinterIdByIp(ip);
            string result = GetPossibleAttributes(printerId, "applicationAttributes");
            if (string.IsNullOrEmpty(result))
            {
                result = PJLInfoGetter.GetPJLInfo(sender, ip, getAllCapmApplicationPossibleAttributeCommand, true);
                if (string.IsNullOrEmpty(result))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.WebServiceConnectionError, GaiaLevel.Error);
                }
                SavePossibleAttributes(printerId, "applicationAttributes", result);
            }
            return ParsePossibleAttributesEx(result);
        }

        /// <summary>
        /// Same as InitCapmApplicationPossibleAttributesEx, with the document query and the
        /// documentAttributes key.
        /// </summary>
        private static Dictionary<string, List<string>> InitCapmDocumentPossibleAttributesEx(IComPjlSender sender, string ip)
        {
            sender.ResetResponse();
            var printerId = PrinterFactory.GetInstance().GetComponent().GetPrinterIdByIp(ip);
            string result = GetPossibleAttributes(printerId, "documentAttributes");
            if (string.IsNullOrEmpty(result))
            {
                result = PJLInfoGetter.GetPJLInfo(sender, ip, getAllCapmDocumentPossibleAttributeCommand, true);
                if (string.IsNullOrEmpty(result))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.WebServiceConnectionError, GaiaLevel.Error);
                }
                SavePossibleAttributes(printerId, "documentAttributes", result);
            }
            return ParsePossibleAttributesEx(result);
        }

        /// <summary>
        /// Same as InitCapmApplicationPossibleAttributesEx, with the host-name query and the
        /// hostAttributes key.
        /// </summary>
        private static Dictionary<string, List<string>> InitCapmHostNamePossibleAttributesEx(IComPjlSender sender, string ip)
        {
            sender.ResetResponse();
            var printerId = PrinterFactory.GetInstance().GetComponent().GetPrinterIdByIp(ip);
            string result = GetPossibleAttributes(printerId, "hostAttributes");
            if (string.IsNullOrEmpty(result))
            {
                result = PJLInfoGetter.GetPJLInfo(sender, ip, getAllCapmHostNamePossibleAttributeCommand, true);
                if (string.IsNullOrEmpty(result))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.WebServiceConnectionError, GaiaLevel.Error);
                }
                SavePossibleAttributes(printerId, "hostAttributes", result);
            }
            return ParsePossibleAttributesEx(result);
        }

        /// <summary>
        /// Same as InitCapmApplicationPossibleAttributesEx, with the PIN query and the
        /// pinAttributes key.
        /// </summary>
        private static Dictionary<string, List<string>> InitPinPossibleAttributesEx(IComPjlSender sender, string ip)
        {
            sender.ResetResponse();
            var printerId = PrinterFactory.GetInstance().GetComponent().GetPrinterIdByIp(ip);
            string result = GetPossibleAttributes(printerId, "pinAttributes");
            if (string.IsNullOrEmpty(result))
            {
                result = PJLInfoGetter.GetPJLInfo(sender, ip, getAllPinPossibleAttributeCommand, true);
                if (string.IsNullOrEmpty(result))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.WebServiceConnectionError, GaiaLevel.Error);
                }
                SavePossibleAttributes(printerId, "pinAttributes", result);
            }
            return ParsePossibleAttributesEx(result);
        }

    /// <summary>
    /// Parses a listing of header lines, each followed by tab-indented values, into a dictionary.
    /// The key is the header's first space-separated token.
    /// </summary>
    private static Dictionary<string, List<string>> ParsePossibleAttributesEx(string result)
        {
            var possibleAttributes = new Dictionary<string, List<string>>();
            if (string.IsNullOrEmpty(result))
            {
                return possibleAttributes;
            }
            // Empty input gives an empty dictionary, while a FAILED listing gives null. Callers
            // such as InitAttributeEx must handle both.
            if (result.Contains("\r\nFAILED"))
            {
                return null;
            }
            string name = null;
            var list = new List<string>();
            string[] strArray = Regex.Split(result, @"\r\n");
            foreach (string str2 in strArray)
            {
                // Keeps header lines of the form "NAME=VALUE [..]" and any line with a tab
                // followed by a letter or digit. For example, "A=1 [2 ENUM]\r\n\tX\r\n\tY\r\nB=2
                // [1 ENUM]\r\n\tZ" gives {"A=1": [X, Y], "B=2": [Z]}.
                if (Regex.IsMatch(str2, @"^[a-z,A-Z,0-9]* *= *[a-z,A-Z,0-9]* +[[].*[]]$") || Regex.IsMatch(str2, "[\t][a-z,A-Z,0-9]"))
                {
                    InitPossibleAttributeEx(str2, ref name, ref list, ref possibleAttributes);
                }
            }
            // The null call flushes the last header and its values, which no later header would
            // add.
            InitPossibleAttributeEx(null, ref name, ref list, ref possibleAttributes);
            return possibleAttributes;
        }

        /// <summary>
        /// A small state machine driven once per kept line. A header stores the previous name with
        /// its list and starts a new one, and a tab line adds a value. Null or empty input flushes
        /// the current entry.
        /// </summary>
        private static void InitPossibleAttributeEx(string attr, ref string name, ref List<string> list, ref Dictionary<string, List<string>> possibleAttributes)
        {
            if (string.IsNullOrEmpty(attr))
            {
                if (name != null)
                {
                    possibleAttributes.Add(name, list);
                }
            }
            else if (!attr.StartsWith("\t"))
            {
                // On the first header the list is not replaced. Values seen before any header
                // therefore end up under the first header's name.
                if (name == null)
                {
                    string[] str2 = attr.Split(new char[] { ' ' });
                    name = str2[0];
                }
                else
                {
                    // Dictionary.Add throws ArgumentException if two headers share the same first
                    // token.
                    possibleAttributes.Add(name, list);
                    string[] str = attr.Split(new char[] { ' ' });
                    name = str[0];
                    list = new List<string>();
                }
            }
            else
            {
                // Every tab in the line is removed, not only the leading one.
                list.Add(Regex.Replace(attr, "[\t]", string.Empty));
            }
        }

        /// <summary>
        /// Reads PINs in batches and returns null instead of an empty list when no block was
        /// accepted.
        /// </summary>
        public List<Pin> GetPin(IComPjlSender sender, IPrinter printer, List<string> pinId)
        {
            sender.ResetResponse();
            var list = new List<Pin>();
            var lis = ListSeparate(pinId);
            foreach (var newpinId in lis)
            {
                // The possible-attributes argument is evaluated before InitPin runs, so that
                // lookup happens before InitPin resets the sender and sends its query.
                list.AddRange(InitPin(sender, printer.GetBasicProperty("IP"), newpinId, InitPinPossibleAttributes(sender, printer.GetBasicProperty("IP"))));
            }
            if (list.Count == 0)
            {
                return null;
            }
            else
            {
                return list;
            }
        }



        /// <summary>
        /// Same batching as GetPin, for login names.
        /// </summary>
        public List<CapmLoginName> GetCapmLoginName(IComPjlSender sender, IPrinter printer, List<string> capmLoginName)
        {
            sender.ResetResponse();
            var list = new List<CapmLoginName>();
            var lis = ListSeparate(capmLoginName);
            foreach (var newcapmLoginName in lis)
            {
                list.AddRange(InitCapmLoginName(sender, printer.GetBasicProperty("IP"), newcapmLoginName, InitCapmLoginNamePossibleAttributes(sender, printer.GetBasicProperty("IP"))));
            }
            if (list.Count == 0)
            {
                return null;
            }
            else
            {
                return list;
            }
        }

        /// <summary>
        /// Same batching as GetPin, for applications.
        /// </summary>
        public List<CapmApplication> GetCapmApplication(IComPjlSender sender, IPrinter printer, List<string> capmApplicaton)
        {
            sender.ResetResponse();
            var list = new List<CapmApplication>();
            var lis = ListSeparate(capmApplicaton);
            foreach (var newcapmApplication in lis)
            {
                list.AddRange(InitCapmApplication(sender, printer.GetBasicProperty("IP"), newcapmApplication, InitCapmApplicationPossibleAttributes(sender, printer.GetBasicProperty("IP"))));
            }
            if (list.Count == 0)
            {
                return null;
            }
            else
            {
                return list;
            }
        }

        /// <summary>
        /// Same batching as GetPin, for documents.
        /// </summary>
        public List<CapmDocument> GetCapmDocument(IComPjlSender sender, IPrinter printer, List<string> capmDocument)
        {
            sender.ResetResponse();
            var list = new List<CapmDocument>();
            var lis = ListSeparate(capmDocument);
            foreach (var newcapmDocument in lis)
            {
                list.AddRange(InitCapmDocument(sender, printer.GetBasicProperty("IP"), newcapmDocument, InitCapmDocumentPossibleAttributes(sender, printer.GetBasicProperty("IP"))));
            }
            if (list.Count == 0)
            {
                return null;
            }
            else
            {
                return list;
            }
        }

        /// <summary>
        /// Same batching as GetPin, for host names.
        /// </summary>
        public List<CapmHostName> GetCapmHostName(IComPjlSender sender, IPrinter printer, List<string> capmHostName)
        {
            sender.ResetResponse();
            var list = new List<CapmHostName>();
            var lis = ListSeparate(capmHostName);
            foreach (var newcapmHostName in lis)
            {
                list.AddRange(InitCapmHostName(sender, printer.GetBasicProperty("IP"), newcapmHostName, InitCapmHostNamePossibleAttributes(sender, printer.GetBasicProperty("IP"))));
            }
            if (list.Count == 0)
            {
                return null;
            }
            else
            {
                return list;
            }
        }

        #endregion

        #region Inner Methord

        /// <summary>
        /// Sends one get command for the batch and builds a Pin from each accepted reply block. The
        /// raw block is passed on to InitAttribute.
        /// </summary>
        private List<Pin> InitPin(IComPjlSender sender, string ip, List<string> pin, Dictionary<string, List<string>> initPossibleAttributes)
        {
            sender.ResetResponse();

            var pins = new List<Pin>();
            string command = PjlCommandMontage(getPinAttributeCommand, pin);

            // The PJL count set here matches the number of ids placed in the command.
            sender.SetPjlNumber(pin.Count);
            var pinData = PJLInfoGetter.GetPJLInfo(sender, ip, command, true);
            if (string.IsNullOrEmpty(pinData))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WebServiceConnectionError, GaiaLevel.Error);
            }

            var pinIds = Regex.Split(pinData, "\f");
            foreach (var id in pinIds)
            {
                // Every non-blank block without "\r\nFAILED" is parsed; an empty trailing block
                // after a final form feed is skipped. A block with no '=' throws IndexOutOfRangeException.
                if (!string.IsNullOrWhiteSpace(id) && !id.Contains("\r\nFAILED"))
                {
                    // The PIN id is the text after '=' on the block's first line. For example,
                    // "PIN = 7\r\n..." gives "7".
                    Pin pinInfomessages = new Pin(Regex.Split(Regex.Split(id, "\r\n")[0].Trim(), "=")[1].Trim(), ip);
                    InitAttribute(ref pinInfomessages.attributes, initPossibleAttributes, id);
                    pins.Add(pinInfomessages);
                }
            }
            return pins;
        }

        /// <summary>
        /// Same flow as InitPin, but the name comes from the first quoted token of each block.
        /// </summary>
        private List<CapmLoginName> InitCapmLoginName(IComPjlSender sender, string ip, List<string> capmLoginName, Dictionary<string, List<string>> initPossibleAttributes)
        {
            sender.ResetResponse();

            var list = new List<CapmLoginName>();

            string command = PjlCommandMontage(getCapmLoginNameAttributeCommand, capmLoginName);
            sender.SetPjlNumber(capmLoginName.Count);
            var loginName = PJLInfoGetter.GetPJLInfo(sender, ip, command, true);
            if (string.IsNullOrEmpty(loginName))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WebServiceConnectionError, GaiaLevel.Error);
            }
            var loginNames = Regex.Split(loginName, "\f");
            foreach (var username in loginNames)
            {
                if (!string.IsNullOrWhiteSpace(username) && !username.Contains("\r\nFAILED"))
                {
                    // The login name is the first double-quoted token in the block. A non-blank,
                    // non-failed block with no quote throws IndexOutOfRangeException.
                    CapmLoginName messages = new CapmLoginName(Regex.Split(username, "\"")[1].Trim(), ip);
                    InitAttribute(ref messages.attributes, initPossibleAttributes, username);
                    list.Add(messages);
                }
            }
            return list;
        }

        /// <summary>
        /// Same flow as InitCapmLoginName, for applications.
        /// </summary>
        private List<CapmApplication> InitCapmApplication(IComPjlSender sender, string ip, List<string> capmApplication, Dictionary<string, List<string>> initPossibleAttributes)
        {
            sender.ResetResponse();
            var list = new List<CapmApplication>();

            string command = PjlCommandMontage(getCapmApplicationAttributeCommand, capmApplication);
            sender.SetPjlNumber(capmApplication.Count);
            var loginName = PJLInfoGetter.GetPJLInfo(sender, ip, command, true);
            if (string.IsNullOrEmpty(loginName))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WebServiceConnectionError, GaiaLevel.Error);
            }
            var loginNames = Regex.Split(loginName, "\f");
            foreach (var username in loginNames)
            {
                if (!string.IsNullOrWhiteSpace(username) && !username.Contains("\r\nFAILED"))
                {
                CapmApplication messages = new CapmApplication(Regex.Split(username, "\"")[1].Trim(), ip);
                InitAttribute(ref messages.attributes, initPossibleAttributes, username);
                list.Add(messages);
                }
            }
            return list;
        }

        /// <summary>
        /// Same flow as InitCapmLoginName, for documents.
        /// </summary>
        private List<CapmDocument> InitCapmDocument(IComPjlSender sender, string ip, List<string> capmDocument, Dictionary<string, List<string>> initPossibleAttributes)
        {
            sender.ResetResponse();
        var list = new List<CapmDocument>();


            string command = PjlCommandMontage(getCapmDocumentAttributeCommand, capmDocument);
            sender.SetPjlNumber(capmDocument.Count);
            var loginName = PJLInfoGetter.GetPJLInfo(sender, ip, command, true);
            if (string.IsNullOrEmpty(loginName))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WebServiceConnectionError, GaiaLevel.Error);
            }

        var loginNames = Regex.Split(loginName, "\f");
        foreach (var id in loginNames)
        {
            if (!string.IsNullOrWhiteSpace(id) && !id.Contains("\r\nFAILED"))
            {
                // A non-blank, non-failed block with no double quote throws
                // IndexOutOfRangeException.
                CapmDocument messages = new CapmDocument(Regex.Split(id, "\"")[1].Trim(), ip);
                InitAttribute(ref messages.attributes, initPossibleAttributes, id);
                list.Add(messages);
            }
        }
        return list;
        }
        #endregion
    }
}
