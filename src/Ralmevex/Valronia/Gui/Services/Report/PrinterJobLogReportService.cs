/*
 * Exposes printer job log queries by forwarding each call unchanged to an IPrinterJobLogReport
 * that MEF composition sets through the Import attribute. Both query methods and Dispose depend on
 * that import having been satisfied first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Report.Interface;

namespace Ralmevex.Valronia.Gui.Services.Report
{
    public class PrinterJobLogReportService : CommonService, IPrinterJobLogReportService, IDisposable
    {
        [Import]
        public IPrinterJobLogReport PrinterJobLogReporter { get; set; }


        public void Dispose()
        {
            // Throws a NullReferenceException if composition never set the reporter.
            PrinterJobLogReporter.Dispose();
        }

        #region IPrinterJobLogReportService Members

        public Dictionary<string, string> GetPrinterJobLog(Dictionary<string, List<string>> condition)
        {
            return this.PrinterJobLogReporter.GetPrinterJobLog(condition);
        }

        public Dictionary<string, string> GetPrinterJobLogAggregate(Dictionary<string, List<string>> condition)
        {
            return this.PrinterJobLogReporter.GetPrinterJobLogAggregate(condition);
        }

        #endregion
    }
}
