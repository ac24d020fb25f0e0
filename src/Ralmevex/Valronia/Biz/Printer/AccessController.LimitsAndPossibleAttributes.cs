/*
 * Reads per-printer limit values and lists of possible attribute values, either by sending PJL
 * queries to the printer at the IP in its basic properties or from previously stored text. The
 * limit getters query the printer, turn an empty reply into a connection error and a reply
 * containing "FAILED" into a second error, then keep the first reply line not starting with
 * "@PJL". The attribute helpers resolve the printer id from the IP and use the text stored for a
 * key such as "pinAttributes" when there is some. Otherwise they query the printer, store the
 * reply and parse it. Each public attribute getter turns the parsed dictionary into a list of
 * Attribute objects, one per entry, and the DB variants read stored text only and send no query.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Text.RegularExpressions;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Attribute = Ralmevex.Valronia.Biz.Common.Printer.Attribute;

namespace Ralmevex.Valronia.Biz.Printer
{
    public partial class AccessController : IAccessController
    {
        #region IAccessController Members
        /// <summary>
        /// Queries the printer by IP for the white drum limit and returns the value line of the
        /// reply. An empty reply or a reply containing "FAILED" ends in an exception instead of a
        /// return value.
        /// </summary>
        public string GetWhiteDrumLimit(IPrinter printer)
        {
            //get from printer.
            string strRes = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getWhiteDrumLimit, true);
            // A null or empty reply is treated as a connection failure, so callers get
            // JA_WSCONNECTERR rather than a null limit.
            if (string.IsNullOrEmpty(strRes))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.Error, GaiaLevel.L3);
            }
            else if (strRes.Contains("FAILED"))
            {
                // The case-sensitive "FAILED" check matches anywhere in the reply and runs before
                // parsing, so LimitToString's own "FAILED" branch is not reached from this method.
                throw new GaiaException("GetKakinEntityLogAll failed", GaiaError.Error, GaiaLevel.L3);
            }
            else
            {
                // For a reply "@PJL INFO\r\n1200\r\n" the split gives "@PJL INFO", "1200" and "",
                // so "1200" is returned.
                return LimitToString(strRes);
            }
        }
        /// <summary>
        /// Same flow as the IP-only overload, but the query is sent through the given sender, which
        /// is reset first. The printer is still identified by its "IP" property.
        /// </summary>
        public string GetWhiteDrumLimit(IComPjlSender sender, IPrinter printer)
        {
            //get from printer.
            sender.ResetResponse();
            string strRes = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getWhiteDrumLimit, true);
            if (string.IsNullOrEmpty(strRes))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.Error, GaiaLevel.L3);
            }
            else if (strRes.Contains("FAILED"))
            {
                throw new GaiaException("GetKakinEntityLogAll failed", GaiaError.Error, GaiaLevel.L3);
            }
            else
            {
                return LimitToString(strRes);
            }
        }
        /// <summary>
        /// Same query, error handling and parsing as GetWhiteDrumLimit, using the clear toner dot
        /// count command.
        /// </summary>
        public string GetClearTonerDotCountLimit(IPrinter printer)
        {
            //get from printer.
            string strRes = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getClearTonerDotCountLimit, true);
            if (string.IsNullOrEmpty(strRes))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.Error, GaiaLevel.L3);
            }
            else if (strRes.Contains("FAILED"))
            {
                throw new GaiaException("GetKakinEntityLogAll failed", GaiaError.Error, GaiaLevel.L3);
            }
            else
            {
                return LimitToString(strRes);
            }
        }
        /// <summary>
        /// Sender-based form of the clear toner dot count query; the sender is reset before
        /// GetPJLInfo uses it.
        /// </summary>
        public string GetClearTonerDotCountLimit(IComPjlSender sender, IPrinter printer)
        {
            //get from printer.
            sender.ResetResponse();
            string strRes = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getClearTonerDotCountLimit, true);
            if (string.IsNullOrEmpty(strRes))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.Error, GaiaLevel.L3);
            }
            else if (strRes.Contains("FAILED"))
            {
                throw new GaiaException("GetKakinEntityLogAll failed", GaiaError.Error, GaiaLevel.L3);
            }
            else
            {
                return LimitToString(strRes);
            }
        }
        /// <summary>
        /// Same query, error handling and parsing as GetWhiteDrumLimit, using the white toner dot
        /// count command.
        /// </summary>
        public string GetWhiteTonerDotCountLimit(IPrinter printer)
        {
            //get from printer.
            string strRes = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getWhiteTonerDotCountLimit, true);
            if (string.IsNullOrEmpty(strRes))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.Error, GaiaLevel.L3);
            }
            else if (strRes.Contains("FAILED"))
            {
                throw new GaiaException("GetKakinEntityLogAll failed", GaiaError.Error, GaiaLevel.L3);
            }
            else
            {
                return LimitToString(strRes);
            }
        }
        /// <summary>
        /// Sender-based form of the white toner dot count query; the sender is reset before
        /// GetPJLInfo uses it.
        /// </summary>
        public string GetWhiteTonerDotCountLimit(IComPjlSender sender, IPrinter printer)
        {
            //get from printer.
            sender.ResetResponse();
            string strRes = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getWhiteTonerDotCountLimit, true);
            if (string.IsNullOrEmpty(strRes))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.Error, GaiaLevel.L3);
            }
            else if (strRes.Contains("FAILED"))
            {
                throw new GaiaException("GetKakinEntityLogAll failed", GaiaError.Error, GaiaLevel.L3);
            }
            else
            {
                return LimitToString(strRes);
            }
        }
        #endregion

        #region Common Interface
        private string LimitToString(string inputStr)
        {
            if (inputStr.Contains("FAILED"))
            {
                return null;
            }
            else
            {
                // Only the two-character CRLF sequence splits lines. A reply using bare "\n" stays
                // one element and is returned whole unless it starts with "@PJL".
                string[] stepsLine = Regex.Split(inputStr, "\r\n");
                foreach (string ss in stepsLine)
                {
                    // An empty element passes this test, so a blank line ends the search early.
                    // For example, "@PJL ECHO\r\n" splits into "@PJL ECHO" and "", and yields ""
                    // rather than null.
                    if (!ss.StartsWith("@PJL"))
                    {
                        return ss;
                    }
                }
                return null;
            }
        }


        /// <summary>
        /// Builds one Attribute per dictionary entry, pairing the key with its list of possible
        /// values. The printer is queried only when nothing is stored for this printer id.
        /// </summary>
        public List<Attribute> GetPinPossibleAttributes(IPrinter printer)
        {
            return InitPinPossibleAttributes(printer.GetBasicProperty("IP")).Select(value => new Attribute(value.Key, value.Value)).ToList();
        }
        public List<Attribute> GetPinPossibleAttributes(IComPjlSender sender, IPrinter printer)
        {
            // Cleared here and again at the start of InitPinPossibleAttributes(sender, ip).
            sender.ResetResponse();
            return InitPinPossibleAttributes(sender, printer.GetBasicProperty("IP")).Select(value => new Attribute(value.Key, value.Value)).ToList();
        }
        public List<Attribute> GetPinPossibleAttributesFromDB(IPrinter printer)
        {
            return InitPinPossibleAttributesFromDB(printer.GetBasicProperty("IP")).Select(value => new Attribute(value.Key, value.Value)).ToList();
        }
        /// <summary>
        /// Wraps the login name possibilities in the same key-to-values Attribute list as the other
        /// getters.
        /// </summary>
        public List<Attribute> GetCapmLoginNamePossibleAttributes(IPrinter printer)
        {
            return InitCapmLoginNamePossibleAttributes(printer.GetBasicProperty("IP")).Select(value => new Attribute(value.Key, value.Value)).ToList();
        }
        public List<Attribute> GetCapmLoginNamePossibleAttributes(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            return InitCapmLoginNamePossibleAttributes(sender, printer.GetBasicProperty("IP")).Select(value => new Attribute(value.Key, value.Value)).ToList();
        }
        public List<Attribute> GetCapmApplicationPossibleAttributes(IPrinter printer)
        {
            return InitCapmApplicationPossibleAttributes(printer.GetBasicProperty("IP")).Select(value => new Attribute(value.Key, value.Value)).ToList();
        }
        /// <summary>
        /// The sender is reset here and again at the start of
        /// InitCapmApplicationPossibleAttributes. The second reset happens before the stored text
        /// is read, not directly before the query.
        /// </summary>
        public List<Attribute> GetCapmApplicationPossibleAttributes(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            return InitCapmApplicationPossibleAttributes(sender, printer.GetBasicProperty("IP")).Select(value => new Attribute(value.Key, value.Value)).ToList();
        }
        /// <summary>
        /// Unlike the overloads above, this reads only the stored "applicationAttributes" text and
        /// never sends a PJL query.
        /// </summary>
        public List<Attribute> GetCapmApplicationPossibleAttributesDB(IPrinter printer)
        {
            return InitCapmApplicationPossibleAttributesDB(printer.GetBasicProperty("IP")).Select(value => new Attribute(value.Key, value.Value)).ToList();
        }
        public List<Attribute> GetCapmHostNamePossibleAttributes(IPrinter printer)
        {
            return InitCapmHostNamePossibleAttributes(printer.GetBasicProperty("IP")).Select(value => new Attribute(value.Key, value.Value)).ToList();
        }
        public List<Attribute> GetCapmHostNamePossibleAttributes(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            return InitCapmHostNamePossibleAttributes(sender, printer.GetBasicProperty("IP")).Select(value => new Attribute(value.Key, value.Value)).ToList();
        }
        /// <summary>
        /// Reads only the stored "hostAttributes" text; the printer is not contacted.
        /// </summary>
        public List<Attribute> GetCapmHostNamePossibleAttributesDB(IPrinter printer)
        {
            return InitCapmHostNamePossibleAttributesDB(printer.GetBasicProperty("IP")).Select(value => new Attribute(value.Key, value.Value)).ToList();
        }
        public List<Attribute> GetCapmDocumentPossibleAttributes(IPrinter printer)
        {
            return InitCapmDocumentPossibleAttributes(printer.GetBasicProperty("IP")).Select(value => new Attribute(value.Key, value.Value)).ToList();
        }
        public List<Attribute> GetCapmDocumentPossibleAttributes(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            return InitCapmDocumentPossibleAttributes(sender, printer.GetBasicProperty("IP")).Select(value => new Attribute(value.Key, value.Value)).ToList();
        }
        /// <summary>
        /// Reads only the stored "documentAttributes" text; the printer is not contacted.
        /// </summary>
        public List<Attribute> GetCapmDocumentPossibleAttributesDB(IPrinter printer)
        {
            return InitCapmDocumentPossibleAttributesDB(printer.GetBasicProperty("IP")).Select(value => new Attribute(value.Key, value.Value)).ToList();
        }

        /// <summary>
        /// Returns the possible document attribute values. Text stored under "documentAttributes"
        /// for this printer id takes priority; if there is none, the printer is queried and its
        /// reply is stored before parsing.
        /// </summary>
        private static Dictionary<string, List<string>> InitCapmDocumentPossibleAttributes(string ip)
        {
            // The IP is mapped to a printer id because the stored text is looked up by id and
            // attribute kind, not by IP.
            int printerId = PrinterFactory.GetInstance().GetComponent().GetPrinterIdByIp(ip);
            string reExpr = GetPossibleAttributes(printerId, "documentAttributes");

            // Null or empty stored text means nothing is stored yet. Any non-empty stored text is
            // used as it is, whatever it contains, and the printer is not contacted.
            if (String.IsNullOrEmpty(reExpr))
            {
                reExpr = PJLInfoGetter.GetPJLInfo(ip, getAllCapmDocumentPossibleAttributeCommand, true);
                // Only an empty reply throws here. A reply containing "FAILED" is still passed to
                // SavePossibleAttributes and then parsed.
                if (String.IsNullOrEmpty(reExpr))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.Error, GaiaLevel.L3);
                }
                // Saved before parsing; a reply that contains "FAILED" is not kept (see
                // SavePossibleAttributes), so the next call asks the printer again.
                SavePossibleAttributes(printerId, "documentAttributes", reExpr);
            }
            // Stored text and a fresh reply go through the same parser, so both paths give the
            // same shape of key to list of values.
            return ParsePossibleAttributes(reExpr);
        }
        /// <summary>
        /// Sender-based twin of the method above. The reset comes before the stored-text lookup, so
        /// it also runs when stored text is found and no query is sent.
        /// </summary>
        private static Dictionary<string, List<string>> InitCapmDocumentPossibleAttributes(IComPjlSender sender, string ip)
        {
            sender.ResetResponse();
            int printerId = PrinterFactory.GetInstance().GetComponent().GetPrinterIdByIp(ip);
            string reExpr = GetPossibleAttributes(printerId, "documentAttributes");

            if (String.IsNullOrEmpty(reExpr))
            {
                reExpr = PJLInfoGetter.GetPJLInfo(sender, ip, getAllCapmDocumentPossibleAttributeCommand, true);
                if (String.IsNullOrEmpty(reExpr))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.Error, GaiaLevel.L3);
                }
                SavePossibleAttributes(printerId, "documentAttributes", reExpr);
            }
            return ParsePossibleAttributes(reExpr);
        }
        /// <summary>
        /// Reads stored text only. There is no empty check here, unlike in the query variants, so
        /// null or empty text goes straight to ParsePossibleAttributes and no exception is thrown
        /// at this level.
        /// </summary>
        private static Dictionary<string, List<string>> InitCapmDocumentPossibleAttributesDB(string ip)
        {
            int printerId = PrinterFactory.GetInstance().GetComponent().GetPrinterIdByIp(ip);
            string reExpr = GetPossibleAttributes(printerId, "documentAttributes");
            return ParsePossibleAttributes(reExpr);
        }
        /// <summary>
        /// Same stored-then-query flow as the document helper, under the "hostAttributes" key and
        /// with the host name query command.
        /// </summary>
        private static Dictionary<string, List<string>> InitCapmHostNamePossibleAttributes(string ip)
        {
            int printerId = PrinterFactory.GetInstance().GetComponent().GetPrinterIdByIp(ip);
            string reExpr = GetPossibleAttributes(printerId, "hostAttributes");

            if (String.IsNullOrEmpty(reExpr))
            {
                reExpr = PJLInfoGetter.GetPJLInfo(ip, getAllCapmHostNamePossibleAttributeCommand, true);
                if (String.IsNullOrEmpty(reExpr))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.Error, GaiaLevel.L3);
                }
                SavePossibleAttributes(printerId, "hostAttributes", reExpr);
            }
            return ParsePossibleAttributes(reExpr);
        }
        /// <summary>
        /// Sender-based host name helper; the sender is reset before the lookup and is used only if
        /// a query is needed.
        /// </summary>
        private static Dictionary<string, List<string>> InitCapmHostNamePossibleAttributes(IComPjlSender sender, string ip)
        {
            sender.ResetResponse();
            int printerId = PrinterFactory.GetInstance().GetComponent().GetPrinterIdByIp(ip);
            string reExpr = GetPossibleAttributes(printerId, "hostAttributes");

            if (String.IsNullOrEmpty(reExpr))
            {
                reExpr = PJLInfoGetter.GetPJLInfo(sender, ip, getAllCapmHostNamePossibleAttributeCommand, true);
                if (String.IsNullOrEmpty(reExpr))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.Error, GaiaLevel.L3);
                }
                SavePossibleAttributes(printerId, "hostAttributes", reExpr);
            }
            return ParsePossibleAttributes(reExpr);
        }
        /// <summary>
        /// Stored "hostAttributes" text only; null or empty text is passed to the parser unchecked.
        /// </summary>
        private static Dictionary<string, List<string>> InitCapmHostNamePossibleAttributesDB(string ip)
        {
            int printerId = PrinterFactory.GetInstance().GetComponent().GetPrinterIdByIp(ip);
            string reExpr = GetPossibleAttributes(printerId, "hostAttributes");
            return ParsePossibleAttributes(reExpr);
        }
        /// <summary>
        /// Same stored-then-query flow under the "applicationAttributes" key, with the application
        /// query command.
        /// </summary>
        private static Dictionary<string, List<string>> InitCapmApplicationPossibleAttributes(string ip)
        {
            int printerId = PrinterFactory.GetInstance().GetComponent().GetPrinterIdByIp(ip);
            string reExpr = GetPossibleAttributes(printerId, "applicationAttributes");

            if (String.IsNullOrEmpty(reExpr))
            {
                reExpr = PJLInfoGetter.GetPJLInfo(ip, getAllCapmApplicationPossibleAttributeCommand, true);
                if (String.IsNullOrEmpty(reExpr))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.Error, GaiaLevel.L3);
                }
                SavePossibleAttributes(printerId, "applicationAttributes", reExpr);
            }
            return ParsePossibleAttributes(reExpr);
        }
        /// <summary>
        /// Sender-based application helper; the reset and the lookup order match the document twin.
        /// </summary>
        private static Dictionary<string, List<string>> InitCapmApplicationPossibleAttributes(IComPjlSender sender, string ip)
        {
            sender.ResetResponse();
            int printerId = PrinterFactory.GetInstance().GetComponent().GetPrinterIdByIp(ip);
            string reExpr = GetPossibleAttributes(printerId, "applicationAttributes");

            if (String.IsNullOrEmpty(reExpr))
            {
                reExpr = PJLInfoGetter.GetPJLInfo(sender, ip, getAllCapmApplicationPossibleAttributeCommand, true);
                if (String.IsNullOrEmpty(reExpr))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.Error, GaiaLevel.L3);
                }
                SavePossibleAttributes(printerId, "applicationAttributes", reExpr);
            }
            return ParsePossibleAttributes(reExpr);
        }
        /// <summary>
        /// Stored "applicationAttributes" text only; no query and no empty check.
        /// </summary>
        private static Dictionary<string, List<string>> InitCapmApplicationPossibleAttributesDB(string ip)
        {
            int printerId = PrinterFactory.GetInstance().GetComponent().GetPrinterIdByIp(ip);
            string reExpr = GetPossibleAttributes(printerId, "applicationAttributes");
            return ParsePossibleAttributes(reExpr);
        }
        /// <summary>
        /// Public and static, unlike the other helpers shown here, so it can be called without an
        /// AccessController instance. It follows the same stored-then-query flow under
        /// "pinAttributes".
        /// </summary>
        public static Dictionary<string, List<string>> InitPinPossibleAttributes(string ip)
        {
            int printerId = PrinterFactory.GetInstance().GetComponent().GetPrinterIdByIp(ip);
            string reExpr = GetPossibleAttributes(printerId, "pinAttributes");

            if (String.IsNullOrEmpty(reExpr))
            {
                reExpr = PJLInfoGetter.GetPJLInfo(ip, getAllPinPossibleAttributeCommand, true);
                if (String.IsNullOrEmpty(reExpr))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.Error, GaiaLevel.L3);
                }
                // Saved under the same key that was read above, so a later call for this printer
                // id finds non-empty stored text and takes the no-query path.
                SavePossibleAttributes(printerId, "pinAttributes", reExpr);
            }
            return ParsePossibleAttributes(reExpr);
        }

        #endregion
    }
}
