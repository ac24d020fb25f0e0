/*
 * Static SNMP OID strings grouped by the value they read (MAC, serial number, printer name) and by
 * device family, for use as lookup keys.
 */
using System;

namespace Ralmevex.Valronia.Biz.Printer
{
    public class SNMPToolMibValue
    {
        public static String MacMibDe = "1.3.6.1.2.1.2.2.1.6.1";
        public static String MacMibFx = "1.3.6.1.2.1.2.2.1.6.2";
        public static String MacMibVelrotro = "1.3.6.1.4.1.2001.1.3.2.1.1.10.20.0";

        public static String SerialNumberMibVelrotro = "1.3.6.1.4.1.2001.1.1.1.1.11.1.10.45.0";
        public static String SerialNumberMibFx = "1.3.6.1.2.1.43.5.1.1.17.1";

        /// <summary>
        /// Velrotro's name is read from the standard system name OID.
        /// </summary>
        public static String PrinterNameMibVelrotro = "1.3.6.1.2.1.1.5.0";
        public static String PrinterNameMibFx = "1.3.6.1.4.1.1129.2.3.50.1.2.3.1.2.1.1";

        public static String SIDMPrinter = "1.3.6.1.4.1.2001.1.1.5.1.4.1.10.0";
    }
}
