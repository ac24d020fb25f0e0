/*
 * Holds one host's print, color-print and mono-print permissions for a printer, all stored as
 * plain strings.
 */
using System.Xml.Serialization;

namespace Ralmevex.Valronia.Biz.Models
{
    public class HostAccessControlModel
    {
        public string PrinterID { get; set; }
        public string HostName { get; set; }
        public string Print { get; set; }
        public string ColorPrint { get; set; }
        public string PrintInMono { get; set; }
    }
}
