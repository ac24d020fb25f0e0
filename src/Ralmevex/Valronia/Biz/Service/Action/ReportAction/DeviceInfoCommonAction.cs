/*
 * Works out which printers a device-information report covers from the request's searchKey, after
 * the base constructor has read the common report fields. A key starting with P_ adds the single
 * printer whose numeric id follows the two-character prefix. G_ loads the printers of that
 * numbered group. SQL_ALL_VALUE, which is also the default, loads every printer. Any other key
 * leaves Printers empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.Common.Log;

namespace Ralmevex.Valronia.Biz.Service.Action.ReportAction
{
    public abstract class DeviceInfoCommonAction : ReportCommonAction
    {
        private const string GROUPMARK = "G_";

        private const string PRINTERMARK = "P_";

        public readonly List<IPrinter> Printers = new List<IPrinter>();

        public readonly String SearchKey = "SQL_ALL_VALUE";

        public readonly string CollactFlag = "True";
        

        protected DeviceInfoCommonAction(Dictionary<string, List<string>> condition) : base(condition)
        {
            // A null condition returns before any lookup, so Printers stays empty even though
            // SearchKey keeps its all-printers default.
            if (condition == null) return;
            if (condition.ContainsKey("language"))
            {
                PrinterStatusUtil.GetInstance().SetLanguage(condition["language"].FirstOrDefault());
            }
            
            if(condition.ContainsKey("searchKey"))
            {
                SearchKey = condition["searchKey"].FirstOrDefault();
            }
            
            var factory = PrinterFactory.GetInstance().GetComponent();
            if (SearchKey != null && SearchKey.StartsWith(PRINTERMARK))
            {
                // int.Parse throws on a non-numeric id, so a key such as P_x makes construction
                // fail.
                Printers.Add(factory.GetPrinter(int.Parse(SearchKey.Substring(2))));
            }
            if (SearchKey != null && SearchKey.StartsWith(GROUPMARK))
            {
                var group = factory.GetPrinterGroup(int.Parse(SearchKey.Substring(2)));
                if (group!=null)
                    Printers = group.GetPrinters();
            }
            if("SQL_ALL_VALUE".Equals(SearchKey))
            {
                var group = factory.GetAllPrinters();

                if (group != null)
                    Printers = group.GetPrinters();
            }

            // This key is read without a presence check, so a non-null condition must carry
            // collectFlag or the indexer throws.
            CollactFlag = condition["collectFlag"].FirstOrDefault();
        }
    }
}
