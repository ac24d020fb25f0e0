/*
 * Chooses between two job log readers based on a flag in the printer's latest version string. Any
 * failure while reading becomes a logged error and an empty list.
 */
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Printer
{
    public class JobLogController : IJobLogController
    {
        public System.Collections.Generic.List<PrinterJobLog> GetJobLog(IPrinter printer, bool doInit)
        {
            try
            {
                var printerFxVersion = PrinterEx.GetLatestKakinVersion(printer);
                // A "1" at index 25 (the 26th character) selects the OpenAPI reader; a string of
                // 25 characters or fewer always uses the normal reader.
                if (printerFxVersion.Length > 25 && printerFxVersion.Substring(25, 1) == "1")
                {
                    return PrinterJobLogParser.GetInstance().GetJobLogOpenAPI(printer, doInit);
                }
                return PrinterJobLogParser.GetInstance().GetJobLog(printer, doInit);
            }
            catch (System.Exception ex)
            {
                var errorMessage = ex.Message;
                Biz.SystemMonitor.Log.WriteLog("GaiaException", "GetJobLog", errorMessage);
                // Callers get an empty list instead of an exception, so a failed read looks the
                // same as having no logs.
                return new System.Collections.Generic.List<PrinterJobLog>();
            }
        }

        public System.Collections.Generic.List<PrinterJobLog> SaveJobLog(IPrinter printer, string stringJobLog, bool doInit)
        {
            // Saving has no catch; exceptions reach the caller.
            return PrinterJobLogParser.GetInstance().SaveJobLog(printer, stringJobLog, doInit);
        }
    }
}
