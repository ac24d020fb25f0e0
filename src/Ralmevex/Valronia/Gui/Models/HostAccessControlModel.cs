/*
 * Plain data holder pairing a printer ID and a host name with three permission values kept as
 * strings and a list of job names.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// HostAccessControlModel模型
    /// </summary>
    public class HostAccessControlModel
    {
        public string PrinterID { get; set; }

        public string HostName { get; set; }

        public string Print { get; set; }

        public string ColorPrint { get; set; }

        public string PrintInMono { get; set; }

        public List<string> JobName { get; set; }
    }
}
