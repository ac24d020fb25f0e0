/*
 * Holds one application's print, color-print and mono-print permissions for a printer, all stored
 * as plain strings.
 */
using System.Xml.Serialization;

namespace Ralmevex.Valronia.Biz.Models
{
    public class AppAccessControlModel
    {
        public string PrinterID { get; set; }
        public string AppName { get; set; }
        public string Print { get; set; }
        public string ColorPrint { get; set; }
        public string PrintInMono { get; set; }
    }
}
