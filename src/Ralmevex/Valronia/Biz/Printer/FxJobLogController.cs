/*
 * Implements IJobLogController by handing job log reads to the shared PrinterFxJobLogParser
 * instance, with the caller's printer and doInit flag; saving ignores its arguments and returns
 * null.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    ///  A FxJobLogController.
    /// </summary>
    public class FxJobLogController : IJobLogController
    {
        public List<PrinterJobLog> GetJobLog(IPrinter printer, bool doInit)
        {
            return PrinterFxJobLogParser.GetInstance().GetJobLog(printer,doInit);
        }

        public List<PrinterJobLog> SaveJobLog(IPrinter printer, string stringJobLog, bool doInit)
        {
            return null;
        }
    }
}
