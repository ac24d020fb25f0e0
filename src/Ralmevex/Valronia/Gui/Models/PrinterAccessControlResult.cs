/*
 * Groups access-control results at three levels, per printer, per user with sub-items, and per
 * single item, keeping raw result tables alongside plain string fields.
 */
using System.Collections.Generic;

namespace Ralmevex.Valronia.Gui.Models
{
    public class PrinterAccessControlResult
    {
        public string PrinterID { get; set; }

        public string PrinterGroupID { get; set; }

        /// <summary>
        /// Nested dictionary with string keys at both levels; nothing in this type derives
        /// ResultTable from it.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> AccessControlResultTable { get; set; }

        public string ResultTable { get; set; }

        public List<UserAccessControlResult> UserAccessControlResults { get; set; }

        public List<AccessControlResult> AccessControlResults { get; set; }

        /// <summary>
        /// Self-referencing list, so one result can contain the results of further printers; it
        /// stays null until assigned.
        /// </summary>
        public List<PrinterAccessControlResult> PrinterAccessResultList { get; set; }

        public Dictionary<string, string> TransmitCardTable { get; set; }

        public string ResultTransmitCardTable { get; set; }

        public string PasswordResult { get; set; }

        public string UserAccessResult { get; set; }

        public string ResultIsNull { get; set; }
    }

    public class UserAccessControlResult
    {
        public string UserID { get; set; }
        public string UserName { get; set; }
        public List<AccessControlResult> SubItemResult { get; set; }
    }

    public class AccessControlResult
    {
        public string ItemType { get; set; }
        public string ID { get; set; }
        public string Process { get; set; }
        public string Result { get; set; }
    }
}
